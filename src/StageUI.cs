/*
 * A trigger marking one stage or location on the select map. While the player stays inside, it
 * pushes its name, number and Scene flag to StageNumUI and shows the stage panel. On exit it hides
 * the panel and disarms selection. The Special object appears only for location 8 with Scene set,
 * and the Medal object is hidden for Scene entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using TMPro;

public class StageUI : MonoBehaviour
{
    private GameObject Panel;
    private GameObject Medal;
    private GameObject Special;
    [SerializeField] private string StageName;
    [SerializeField] private int GoStage;
    [SerializeField] private bool Scene;

    private GameObject StageNameUI;
    private StageNumUI NumUI;

    /// <summary>
    /// GameObject.Find cannot see inactive objects, so the lookups must happen in Awake. Start,
    /// which runs after every Awake, then hides Panel and Special.
    /// </summary>
    void Awake()
    {
        StageNameUI = GameObject.Find("StageNameUI");
        Panel = GameObject.Find("ステージUI");
        Medal = GameObject.Find("シーン切り替えの時いらないオブジェクトたち");
        Special = GameObject.Find("特殊1");
        NumUI = StageNameUI.GetComponent<StageNumUI>();
    }
    
    void Start()
    {
        Panel.SetActive(false);
        Special.SetActive(false);
        Medal.SetActive(true);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            NumUI.changeUI(StageName,GoStage,Scene);
            Panel.SetActive(true);
            if(GoStage == 8 && Scene == true)
            {
                Special.SetActive(true);
            }else
            {
                Special.SetActive(false);
            }

            if(Scene == true)
            {
                Medal.SetActive(false);
            }else
            {
                Medal.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Exit leaves Special and Medal as they are; the next trigger the player stays in sets them
    /// again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Panel.SetActive(false);
            NumUI.leaveUI();
        }
    }
}
