/*
 * Shows a stage title card and then moves on. Start writes a label from GManager's stage number: a
 * stage name, or on the difficulty card type a short goal line. Two seconds later NextScene fades
 * into the scene that plays that stage. Stages 999, 9999 and 99999 each have their own scene, and
 * every other number uses RunScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class introduction : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI cardNameText;//ステージをテキストで表現するUIを入れるんや
    [SerializeField]
    private bool dificulty;//難易度によって演出を変えるか

    void Start()
    {
        // Stage numbers 1 to 22 map to world-stage labels in groups of three. For example, 5 gives
        // "2 - 2", and 19 to 22 form the EX set.
        if (dificulty == false)
        {
            // These checks set the text for 0, 999 and 9999 before the switch. None of those
            // numbers has a case below, so their text stays.
            if (GManager.instance.Stage == 0) cardNameText.text = "チュートリアル";
            else if (GManager.instance.Stage == 999) cardNameText.text = "エンドレス";
            else if (GManager.instance.Stage == 9999) cardNameText.text = "ジェットパック";
            switch (GManager.instance.Stage)
            {
                case 1: cardNameText.text = "1 - 1"; break;
                case 2: cardNameText.text = "1 - 2"; break;
                case 3: cardNameText.text = "1 - 3"; break;
                case 4: cardNameText.text = "2 - 1"; break;
                case 5: cardNameText.text = "2 - 2"; break;
                case 6: cardNameText.text = "2 - 3"; break;
                case 7: cardNameText.text = "3 - 1"; break;
                case 8: cardNameText.text = "3 - 2"; break;
                case 9: cardNameText.text = "3 - 3"; break;
                case 10: cardNameText.text = "4 - 1"; break;
                case 11: cardNameText.text = "4 - 2"; break;
                case 12: cardNameText.text = "4 - 3"; break;
                case 13: cardNameText.text = "5 - 1"; break;
                case 14: cardNameText.text = "5 - 2"; break;
                case 15: cardNameText.text = "5 - 3"; break;
                case 16: cardNameText.text = "6 - 1"; break;
                case 17: cardNameText.text = "6 - 2"; break;
                case 18: cardNameText.text = "6 - 3"; break;
                case 19: cardNameText.text = "EX - 1"; break;
                case 20: cardNameText.text = "EX - 2"; break;
                case 21: cardNameText.text = "EX - 3"; break;
                case 22: cardNameText.text = "EX - 4"; break;
                // Numbers 23 to 38, like any number without a case, leave the label as it was set
                // in the scene.
                case 23: break;
                case 24: break;
                case 25: break;
                case 26: break;
                case 27: break;
                case 28: break;
                case 29: break;
                case 30: break;
                case 31: break;
                case 32: break;
                case 33: break;
                case 34: break;
                case 35: break;
                case 36: break;
                case 37: break;
                case 38: break;
                case 39: cardNameText.text = "クレジット"; break;
                case 99999: cardNameText.text = "フィーバー！"; break;
            }
        }
        else if (dificulty == true)
        {
            // On this card type every stage not listed, including 0, gets the generic goal line.
            switch (GManager.instance.Stage)
            {
                case 999: cardNameText.text = "走りつづけよう！"; break;
                case 9999: cardNameText.text = "大空に飛び出せ！"; break;
                // The Fever card gets an empty label.
                case 99999: cardNameText.text = ""; break;
                default: cardNameText.text = "ゴールを目指せ！"; break;
            }
        }
        // NextScene runs by name through Invoke and reads the stage number again at that moment.
        Invoke("NextScene", 2.0f); //一定時間経ったら渡されたシーンに切り替えるんや
    }

    private void NextScene()
    {
        if (GManager.instance.Stage == 999) { FadeManager.Instance.LoadScene("Endless",0.5f); }//フェードさせながらシーン移動
        else if (GManager.instance.Stage == 9999) { FadeManager.Instance.LoadScene("JetPack", 0.5f); }
        else if (GManager.instance.Stage == 99999) { FadeManager.Instance.LoadScene("Fever", 0.5f); }
        else FadeManager.Instance.LoadScene("RunScene", 0.5f);
    }
}
