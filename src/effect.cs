/*
 * On wake, the object takes one of three paths based on its flags: it destroys itself after 3
 * seconds, loads TitleMenu with a fade after 3 seconds, or destroys itself after 1.5 seconds.
 */
using UnityEngine;

public class effect : MonoBehaviour
{
    [SerializeField]
    private bool or;
    [SerializeField]
    private bool startDisplay;

    private void Awake()
    {
        // or is checked first, so it wins when both flags are set.
        if (or) Destroy(gameObject, 3.0f); //ゴールに接触して入るよ
        else if (startDisplay) Invoke("title",3.0f);
        else Destroy(gameObject, 1.5f); //土管の接触判定をちょっと延長して消してるんや
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it silently breaks the delayed scene change.
    /// </summary>
    private void title()
    {
        FadeManager.Instance.LoadScene("TitleMenu", 0.25f);//フェードさせながらシーン移動
    }
}
