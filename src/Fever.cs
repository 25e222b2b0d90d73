/*
 * Runs fever mode. Course pieces from twenty prefabs are spawned at ever lower x, and a gauge
 * fills from score gains. When the gauge is full, the runner is boosted, score is awarded, the
 * fever music replaces the main BGM and PostProcessController shows a vignette while the gauge
 * drains. Start spawns ten pieces ahead, Update spawns one piece and one item medal every 2
 * seconds, and FixedUpdate runs the gauge. The piece number steps by plusTile, wraps past 20 to 1
 * and then raises the step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PP = UnityEngine.Rendering.PostProcessing;

public class Fever : MonoBehaviour {

    bool getTime;   //開始時刻を取得したかどうか
    float startTime;

    AudioSource audioSource;

    [SerializeField]
    AudioClip feverBGM; //フィーバーが発動してる間再生するBGM

    /// <summary>
    /// pos starts at 0 and drops by 24 with each spawn, so pieces land at x = -24, -48 and so on.
    /// </summary>
    float pos;  //次にオブジェクトを生成する位置
    const int posz = -1;
    int tile;   //生成するオブジェクトの番号
    int plusTile;   //オブジェクト番号の増加量
    float time;

    bool IsFever;
    int feverCount;
    public float feverValue;    //フィーバーゲージの値
    int oldScore;

    //他スクリプトに定義しているメソッドの変数をここの宣言する
    UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter TPC;
    BGMManager BManager;

    [SerializeField]
    GameObject fever;  //フィーバーが発動したときにキャンバス上に生成するオブジェクト
    [SerializeField]
    GameObject feverEffect;//フィーバー中だけ使用するエフェクト

    PostProcessController disEffect; //ポストプロセススクリプトの変数を宣言する

    Animation anim;

    [SerializeField]
    GameObject itemMedal;
    [SerializeField]
    GameObject objects1;
    [SerializeField]
    GameObject objects2;
    [SerializeField]
    GameObject objects3;
    [SerializeField]
    GameObject objects4;
    [SerializeField]
    GameObject objects5;
    [SerializeField]
    GameObject objects6;
    [SerializeField]
    GameObject objects7;
    [SerializeField]
    GameObject objects8;
    [SerializeField]
    GameObject objects9;
    [SerializeField]
    GameObject objects10;
    [SerializeField]
    GameObject objects11;
    [SerializeField]
    GameObject objects12;
    [SerializeField]
    GameObject objects13;
    [SerializeField]
    GameObject objects14;
    [SerializeField]
    GameObject objects15;
    [SerializeField]
    GameObject objects16;
    [SerializeField]
    GameObject objects17;
    [SerializeField]
    GameObject objects18;
    [SerializeField]
    GameObject objects19;
    [SerializeField]
    GameObject objects20;

    private void Start() {

        anim = GetComponent<Animation>();
        disEffect = GetComponent<PostProcessController>();
        feverEffect.SetActive(false);
        feverCount = 0;
        TPC = GameObject.Find("_Character Manager").transform.GetChild(0).GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>();
        BManager = GameObject.Find("BGM Manager").GetComponent<BGMManager>();

        audioSource = GetComponent<AudioSource>();

        // Random.Range with ints leaves out the maximum, so tile starts at 1–19 and plusTile at
        // 1–8.
        tile = UnityEngine.Random.Range(1, 20);
        plusTile = UnityEngine.Random.Range(1, 9);

        anim.Stop();

        //開始前に先の分のオブジェクトを生成しておく
        for (int i = 0; i < 10; i++) {

            tile += plusTile;

            // Example: tile 18 with plusTile 5 gives 23, so tile wraps to 1 and plusTile becomes
            // 6. Once plusTile passes 10 it is rolled again in the range 1–8.
            if (tile > 20) {

                tile = 1;
                plusTile++;

                if (plusTile > 10) {

                    plusTile = UnityEngine.Random.Range(1, 9);
                }
            }

            Debug.Log(tile + " / " + plusTile);
            newObject(pos - 24f, tile);
            time = 0f;
            pos -= 24f;
        }
    }

    private void FixedUpdate() {

        if (IsFever) {

            if (!GManager.instance.Death) {

                // Eight points are added every physics step while the runner is alive. oldScore is
                // also updated during fever, so these points are not later counted as gauge gain.
                GManager.instance.Score += 8;
            }

            disEffect.power = 0.45f;//エフェクトの値を変更
            // At 0.25 per physics step, a full gauge of 100 lasts 400 steps, which is 8 seconds at
            // a 0.02 s fixed step.
            feverValue -= 0.25f;
            // The boost grows with each fever: the third fever passes 1.8 + 3 * 0.05 = 1.95.
            TPC.powerChange(2, 1.8f + feverCount * 0.05f);
            feverEffect.SetActive(true);

            if (GManager.instance.Death) {

                feverEffect.SetActive(false);
                audioSource.Stop();
            }

            //ゲージが無くなったらフィーバー終了
            if (feverValue <= 0f) {

                disEffect.power = 0f;

                if (!GManager.instance.Death) {

                    // The main music resumes only when the runner is alive.
                    BManager.BGMPause(false);
                }

                audioSource.Stop();
                feverEffect.SetActive(false);
                feverValue = 0f;
                IsFever = false;
                TPC.retu();
                // level receives the fever count, and Came turns it into field of view on stage
                // 999.
                GManager.instance.level = feverCount;
            }

        } else if (GManager.instance.Start) {

            // Each step adds 0.01 plus 0.02 per point gained since the last step, so gaining 50
            // points in one step adds 1.01.
            feverValue += 0.01f + (GManager.instance.Score - oldScore) * 0.02f;

            if (feverValue >= 80f) {

                // From 80 upward the Animation is played every step until the gauge fills and
                // stops it.
                anim.Play();
            }

            //ゲージが満タンになったらフィーバー発動
            if (feverValue >= 100f) {

                // Clamping to 100 makes every fever drain from the same full value.
                feverValue = 100f;
                anim.Stop();
                BManager.BGMPause(true);
                audioSource.PlayOneShot(feverBGM);
                Instantiate(fever);
                feverCount++;
                IsFever = true;
            }
        }

        oldScore = GManager.instance.Score;
    }

    private void Update() {

        if (!getTime && GManager.instance.Start) {

            getTime = true;
            startTime = Time.time;
            // Pushing time past 2 makes the first timed spawn happen on the first started frame.
            time = 100f;
        }

        if (GManager.instance.Start) {

            time += Time.deltaTime;

            if (time > 2f) {

                tile += plusTile;

                if (tile > 20) {

                    tile = 1;
                    plusTile++;

                    if (plusTile > 10) {

                        plusTile = UnityEngine.Random.Range(1, 9);
                    }
                }

                Debug.Log(tile + " / " + plusTile);
                // Medals use a different x scale from pieces: with pos at -240 the medal sits at
                // -240 * 5 + 1100 = -100.
                Instantiate(itemMedal, new Vector3(pos * 5f + 1100f, -4f, -0.6f), Quaternion.identity);
                newObject(pos - 24f, tile);
                time = 0f;
                pos -= 24f;
            }
        }
    }

    //番号に対応したオブジェクトを指定位置に生成する
    void newObject(float position, int objNum) {

        // The array is built from the twenty fields on every call, so objNum 1 maps to objects1
        // and 20 maps to objects20.
        GameObject[] objects = {
            objects1, objects2, objects3, objects4, objects5,
            objects6, objects7, objects8, objects9, objects10,
            objects11, objects12, objects13, objects14, objects15,
            objects16, objects17, objects18, objects19, objects20
        };

        // Numbers outside 1–20 spawn nothing instead of indexing out of range.
        if (objNum < 1 || objNum > objects.Length) {

            return;
        }

        Instantiate(objects[objNum - 1], new Vector3(position, -4f, posz), Quaternion.identity);
    }
}
