/*
 * Keeps game-wide state in a singleton that survives scene loads: score, stage number, start, goal
 * and death flags, skin, stage clears, medals and settings. Other scripts read and write fields on
 * instance directly. Awake keeps the first copy and destroys any later one, and Update checks the
 * joystick names every frame to set inputType.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class GManager : MonoBehaviour {

    //シングルトンの設定を行って、全クラスからアクセスできるようにする
    public static GManager instance;

    //ロードを終えているならTrue
    public bool loaded = false;

    //スキンの装備している番号を保存する。
    public int skin;

    //チートコードの実行
    public bool cheat;

    //ジャンプした回数
    public float jumpTimes;

    //ゲーム上のスコア
    public int Score;
    public int TotalScore;

    public int allCoin;

    //エンドレスの周回数を保存する
    public int endlessPlayCount;
    //壊したコインの数
    public int coin;

    //殺したスライム
    public int killSlime;

    //ミス回数
    public int missCount;

    //ここで死んだ回数
    public int hereMissCount;

    //リザルトを出していい状態かどうかを判断
    public bool assist;

    //ジャンプした回数
    public int jumpCount;

    //操作していい状態かどうかを判断
    public bool control;

    //スタートしているか
    public bool Start;

    //ゴールしたかどうか
    public bool GOAL;

    //死んだかどうか
    public bool Death;

    //到達した面積を保存
    public int level;

    //エンドレスでプレイしたハイスコアを保存
    public int EndlessBestScore;

    //スカイジェットでプレイしたハイスコアを保存
    public int JetBestScore;

    //フィーバーでプレイしたハイスコアを保存
    public int FeverBestScore;

    //取得したメダルの数を格納
    public int nowMedal;

    /// <summary>
    /// Holds per-entry medal counts, which getAllMedalNum adds up.
    /// </summary>
    public int[] medalNumber = new int[40];
    //現在のステージ番号
    public int Stage;

    //ミュートにするかどうか
    public bool mute;

    //ステージごとのクリア情報
    public bool[] clearStgae = new bool[40];

    //セレクトシーンに行くかどうかを決める(タイトルから行くならfalse)
    public bool SelectScene = false;

    //操作を可能にする
    public bool canOparation = true;

    //操作の仕方、コントローラーならController、それ以外はKeyboard
    public enum InputType { Keyboard, Controller }
    public InputType inputType;

    //スクリーンの設定

    public bool FullScreen = true;

    public int Frame = 60;

    public bool Selectinvalid = false;

    public bool[] achievements = new bool[35];

    public void Awake() {

        //もしGmanagerがなければ(自信の存在しないので)インスタンスを渡してオブジェクトを破棄しないようにする　
        if (instance == null) {

            instance = this;
            DontDestroyOnLoad(this.gameObject);
        } else {
            //すでに内部に存在する場合は自身を破棄する
            Destroy(this.gameObject);
        }
    }

    private void Update () {

        //コントローラーを動かすための処理をおこなうための設定
        string[] controllers = Input.GetJoystickNames();
        // With no joysticks listed, inputType keeps its last value. Only the first name is
        // checked, and an empty name selects Keyboard.
        if (controllers.Length != 0) {

            if (controllers[0] == "") {

                inputType = InputType.Keyboard;
            } else {

                inputType = InputType.Controller;
                Debug.Log(controllers[0]);

            }
        }

    }

    public int getAllMedalNum() {

        int medal = 0;

        // The loop adds up indices 0–39, so medalNumber needs at least 40 entries.
        for(int i = 0; 40 > i; i++) { 

            medal +=  medalNumber[i];
        }
        return medal;
    }
}
