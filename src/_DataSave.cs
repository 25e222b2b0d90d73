/*
 * Copies progress between the GManager singleton and PlayerPrefs. Start reads the array lengths,
 * then loads if Load is set and nothing has been loaded yet, and saves if Save is set. Both
 * directions use keys numbered from 1 that line up with array indices 1 to Length-1, so index 0 of
 * each array is neither written nor read.
 */
using UnityEngine;

public class _DataSave : MonoBehaviour
{
    [SerializeField]
    private bool Load;
    [SerializeField]
    private bool Save;

    private int maxStage; //全ステージの数格納用
    private int maxTrophy; //全トロフィーの数格納用

    private void Start()
    {
        maxStage  = GManager.instance.clearStgae.Length;
        maxTrophy = GManager.instance.achievements.Length;
        // Load runs before save, so an object with both flags writes back exactly what it just
        // read. The loaded flag makes the load happen once per GManager lifetime.
        if (Load && !GManager.instance.loaded) { dataLoad(); } //データをロードしていないときはダメや！
        if (Save) { dataSave(); }
    }

    public void dataSave()
    {
        //全ステージクリア情報の更新
        for (int i = 0;i < maxStage-1;i++) {
            PlayerPrefs.SetInt("STAGE_" + (i + 1) + "_CLEAR", GManager.instance.clearStgae[i + 1] == true ? 1 : 0);
        }
        //全ステージメダル記録の更新
        for (int i = 0; i < maxStage-1; i++) {
            // The medal loop uses the clearStgae length, so medalNumber must be at least that
            // long.
            PlayerPrefs.SetInt("STAGE_" + (i + 1) + "_MEDAL", GManager.instance.medalNumber[i + 1]);
        }
        //全ステージトロフィー取得記録の更新
        for (int i = 0; i < maxTrophy - 1; i++) {
            PlayerPrefs.SetInt("NUM_" + (i + 1) + "_TROPHY", GManager.instance.achievements[i + 1] == true ? 1 : 0);
        }
        //スコアアタック系の記録更新
        PlayerPrefs.SetInt("_HighScoreEND",GManager.instance.EndlessBestScore);
        PlayerPrefs.SetInt("_HighScoreJET", GManager.instance.JetBestScore);
        PlayerPrefs.SetInt("_HighScoreFEV", GManager.instance.FeverBestScore);
        //取得スコアの累計の更新
        PlayerPrefs.SetInt("TotalScore",GManager.instance.TotalScore);
        //取得コインの累計更新
        PlayerPrefs.SetInt("TotalCoin", GManager.instance.allCoin);
        PlayerPrefs.SetInt("Skin", GManager.instance.skin);
        //コイン枚数の更新
        PlayerPrefs.SetInt("allCoin", GManager.instance.allCoin);
        //フルスクリーンするするか
        PlayerPrefs.SetInt("FullScreen", GManager.instance.FullScreen == true ? 1 : 0);
        //デバック用
        Debug.Log("データを保存に成功しました。");
    }

    private void dataLoad()
    {
        for (int i = 0; i < maxStage-1; i++) //全ステージクリア情報をロード
        {
            // A missing key reads as 0, so a fresh install loads every stage as not cleared and
            // every medal count as 0.
            GManager.instance.clearStgae[i + 1] = PlayerPrefs.GetInt("STAGE_" + (i + 1) + "_CLEAR",0) == 1 ? true : false;
        }

        for (int i = 0; i < maxStage - 1; i++) //全ステージメダル記録をロード
        {
            GManager.instance.medalNumber[i + 1] = PlayerPrefs.GetInt("STAGE_" + (i + 1) + "_MEDAL",0);
        }

        for (int i = 0; i < maxTrophy-1; i++) //全ステージトロフィー記録をロード
        {
            GManager.instance.achievements[i + 1] = PlayerPrefs.GetInt("NUM_" + (i + 1) + "_TROPHY",0) == 1 ? true : false;
        }
        GManager.instance.EndlessBestScore = PlayerPrefs.GetInt("_HighScoreEND",0); //ハイスコア記録をロード
        GManager.instance.JetBestScore     = PlayerPrefs.GetInt("_HighScoreJET",0);
        GManager.instance.FeverBestScore   = PlayerPrefs.GetInt("_HighScoreFEV",0);

        GManager.instance.skin          = PlayerPrefs.GetInt("Skin", 0);
        // The Quality and _FPS keys are only read here; dataSave never writes them.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality",3)+1);  //グラフィック設定をロード
        Application.targetFrameRate     = PlayerPrefs.GetInt("_FPS",0);                   //FPS制限をロード
        GManager.instance.loaded        = true;

        GManager.instance.allCoin       = PlayerPrefs.GetInt("allCoin", 0);

        GManager.instance.TotalScore    = PlayerPrefs.GetInt("TotalScore", 0);
        GManager.instance.allCoin       = PlayerPrefs.GetInt("TotalCoin", 0);

        Debug.Log("データのロードに成功しました。");
    }
}
