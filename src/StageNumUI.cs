/*
 * Stage-select controller. StageUI triggers call changeUI while the player stands in them and
 * leaveUI when the player steps out, and Update acts on a Jump or Up press for the last entry
 * pushed. Entries with SceneBool set move within the select map: to the title menu, to a
 * medal-gated location, or by teleport with a music-area switch through move. The other entries
 * reset per-run GManager state and load StageX. Start fills the totals display and tints an image
 * by TotalScore tier.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class StageNumUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI cardNameText;
    [SerializeField] private AudioClip sound1;
    [SerializeField] private AudioClip sound2;
    [SerializeField] private needMedal med;
    [SerializeField] private TextMeshProUGUI totalScore;
    [SerializeField] private TextMeshProUGUI totalMedal;
    [SerializeField] private TextMeshProUGUI totalCoin;
    [SerializeField] private Image image;
    private AudioSource audioSource;
    private bool SceneBool;
    private int GoStage;
    private bool canMove;
    /// <summary>
    /// Holds the four Area objects; move leaves at most one of them active, matching the
    /// destination.
    /// </summary>
    private GameObject[] BGM;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Index 0..3 maps to Area1..Area4, all found by name. A missing object leaves a null
        // entry, and SetActive below then throws.
        BGM = new GameObject[4];
        BGM[0] = GameObject.Find("Area1");
        BGM[1] = GameObject.Find("Area2");
        BGM[2] = GameObject.Find("Area3");
        BGM[3] = GameObject.Find("Area4");
        BGM[0].SetActive(true);
        BGM[1].SetActive(false);
        BGM[2].SetActive(false);
        BGM[3].SetActive(false);
        totalScore.text = "× " + GManager.instance.TotalScore.ToString();
        totalCoin.text = "× " + GManager.instance.allCoin.ToString();
        // The medal total is shown out of a fixed 63.
        totalMedal.text = "× " + GManager.instance.getAllMedalNum().ToString() + " / 63";

        // The tiers are nested, so the highest threshold reached sets the final color. For
        // example, TotalScore 600000 passes the first two tests and ends on (133,133,133). Below
        // 250000 the image keeps its existing color.
        if(GManager.instance.TotalScore >= 250000)
        {
            image.color = new Color32(255,134,11,255);
            if(GManager.instance.TotalScore >= 500000)
            {
                image.color = new Color32(133,133,133,255);
                if(GManager.instance.TotalScore >= 1000000)
                {
                    image.color = new Color32(255,227,0,255);
                    if(GManager.instance.TotalScore >= 5000000)
                    {
                        image.color = new Color32(0,255,255,255);
                        if(GManager.instance.TotalScore >= 10000000)
                        {
                            image.color = new Color32(255,0,0,255);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called on every physics step while the player stays in a StageUI trigger. It writes Stage to
    /// GManager at once, before any press, and arms Update through canMove.
    /// </summary>
    public void changeUI(string StageName, int Stage, bool Scene)
    {
        GManager.instance.Stage = Stage;
        SceneBool = Scene;
        cardNameText.text = StageName;
        GoStage = Stage;
        canMove = true;
    }

    /// <summary>
    /// Called by the stage trigger the player leaves, so a later Jump press no longer acts on its
    /// selection.
    /// </summary>
    public void leaveUI()
    {
        canMove = false;
    }

    void Update()
    {
        // All three flags must hold. canOparation is cleared when a stage is entered below, which
        // blocks further presses.
        if(canMove && GManager.instance.Selectinvalid && GManager.instance.canOparation)
        {
            if (CrossPlatformInputManager.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.UpArrow))
            {
                // SceneBool entries move within the select scene; the other entries start a stage.
                if (SceneBool)
                {
                    switch (GoStage)
                    {
                        case 1:
                            // GoStage 1 leaves for the TitleMenu scene.
                            FadeManager.Instance.LoadScene("TitleMenu", 0.5f);
                        break;
                        
                        case 8:
                            // Location 8 needs more than 53 medals as counted by the needMedal
                            // component. With fewer, sound2 plays and nothing moves.
                            if(med.MedalCalculation() > 53)
                            {
                                // The teleport is delayed by 0.25 seconds to match the fade
                                // started on the next line.
                                Invoke("move", 0.25f);
                                FadeManager.Instance.Load(0.25f);
                            }else
                            {
                                audioSource.PlayOneShot(sound2);
                            }
                        break;

                        default:
                            Invoke("move", 0.25f);
                            FadeManager.Instance.Load(0.25f);
                        break;
                    }
                }else
                {
                    // Resets per-run counters and flags before the stage scene loads, so stage
                    // scripts start from zero. missCount, allCoin and TotalScore are not touched
                    // here.
                    GManager.instance.hereMissCount = 0;
                    GManager.instance.Start = false;
                    GManager.instance.GOAL = false;
                    GManager.instance.level = 0;
                    GManager.instance.Death = false;
                    GManager.instance.Score = 0;
                    GManager.instance.canOparation = false;
                    GManager.instance.Stage = GoStage;
                    GManager.instance.cheat = false;
                    GManager.instance.coin = 0;
                    GManager.instance.killSlime = 0;
                    audioSource.PlayOneShot(sound1);
                    FadeManager.Instance.LoadScene("StageX", 1f);
                }
            }
        }

        // Selectinvalid is forced true at the end of every Update, so a false value set elsewhere
        // blocks selection only until this line runs again.
        GManager.instance.Selectinvalid = true;
    }

    /// <summary>
    /// Teleports the first child of "_Character Manager" to a fixed point for GoStage 2..12 and
    /// activates the matching Area object; location 8 turns all four off. Any other GoStage,
    /// including 1, leaves the character and the music unchanged.
    /// </summary>
    void move()
    {
        GameObject obj = GameObject.Find("_Character Manager").transform.GetChild(0).gameObject;

        switch(GoStage)
        {
            case 2:
                obj.transform.position = new Vector3(230f, 1.6f, -1.3f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(true);
                BGM[2].SetActive(false);
                BGM[3].SetActive(false);
            break;

            case 3:
                obj.transform.position = new Vector3(183.41f, 5f, -1.3f);
                BGM[0].SetActive(true);
                BGM[1].SetActive(false);
                BGM[2].SetActive(false);
                BGM[3].SetActive(false);
            break;

            case 4:
                obj.transform.position = new Vector3(383.62f, 5f, -1.3f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(false);
                BGM[2].SetActive(true);
                BGM[3].SetActive(false);
            break;

            case 5:
                obj.transform.position = new Vector3(330.55f, 1.6f, -1.3f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(true);
                BGM[2].SetActive(false);
                BGM[3].SetActive(false);
            break;

            case 6:
                obj.transform.position = new Vector3(718f, 1.6f, -1.3f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(false);
                BGM[2].SetActive(false);
                BGM[3].SetActive(true);
            break;

            case 7:
                obj.transform.position = new Vector3(659f, 1.6f, -1.3f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(false);
                BGM[2].SetActive(true);
                BGM[3].SetActive(false);
            break;

            case 8:
                obj.transform.position = new Vector3(-60f, 1.6f, -1.3f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(false);
                BGM[2].SetActive(false);
                BGM[3].SetActive(false);
            break;

            case 9:
                obj.transform.position = new Vector3(-22.26f, 1.81f, -0.39f);
                BGM[0].SetActive(true);
                BGM[1].SetActive(false);
                BGM[2].SetActive(false);
                BGM[3].SetActive(false);
            break;

            case 10:
                obj.transform.position = new Vector3(110f, 1.81f, -0.39f);
                BGM[0].SetActive(true);
                BGM[1].SetActive(false);
                BGM[2].SetActive(false);
                BGM[3].SetActive(false);
            break;

            case 11:
                obj.transform.position = new Vector3(550f, 1.81f, -0.39f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(false);
                BGM[2].SetActive(true);
                BGM[3].SetActive(false);
            break;

            case 12:
                obj.transform.position = new Vector3(853f, 1.81f, -0.39f);
                BGM[0].SetActive(false);
                BGM[1].SetActive(false);
                BGM[2].SetActive(false);
                BGM[3].SetActive(true);
            break;
        }
    }

    /// <summary>
    /// Teleports at once, without the fade or medal check that Update applies. GoStage stays set to
    /// locate afterwards.
    /// </summary>
    public void Warp(int locate)
    {
        GoStage = locate;
        move();
    }
}
