/*
 * Drives a slider from shared state. With type 0 it resets GManager.instance.jumpTimes to 12 and
 * shows the remaining fraction, so 6 jumps left gives 0.5. Otherwise it shows the Fever
 * component's feverValue on a 0–100 scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class JetPackTimes : MonoBehaviour
{
    private const float maxJumpTimes = 12;
    public Slider slider;
    [SerializeField] private int type;
    private Fever f;
    void Start()
    {
        if(type == 0)
        {
            GManager.instance.jumpTimes = maxJumpTimes;
            slider.value = 1;
        }else
        {
            f = GameObject.Find("EndlessManager").GetComponent<Fever>();
            slider.value = 0;
        }
    }

    void Update()
    {
        if(type == 0)
        {
            slider.value = GManager.instance.jumpTimes / maxJumpTimes;
        }else
        {
            slider.value = f.feverValue / 100f;
        }
    }
}
