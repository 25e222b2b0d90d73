/*
 * Runs the tutorial as a timed chain of captions. Outside stage 0, Update hides the object and
 * gives control back. In stage 0, once GManager reports the run has started, it shows the first
 * caption and schedules NextText. Each NextText call shows the caption for Step, advances Step,
 * sets whether the player may act, and schedules itself again after that caption's delay. Step 20
 * ends the chain by marking the goal and the tutorial clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class tutorial : MonoBehaviour
{
    /// <summary>
    /// Index of the next caption; 0 means the chain has not started.
    /// </summary>
    private int Step;
    /// <summary>
    /// Set once the chain starts so Update does not restart it every frame; it is never cleared.
    /// </summary>
    private bool baka; //イキって走ってボタン押した人用

    [SerializeField]
    private bool Bunsyou;

    [SerializeField]
    private TextMeshProUGUI cardNameText;

    void Update()
    {
        // Control is given back before hiding, so a later stage never starts with input locked.
        if (GManager.instance.Stage != 0 ) //チュートリアル以外だったら消すoバイ
        {
            GManager.instance.canOparation = true;
            this.gameObject.SetActive(false);
        }
        if (Bunsyou && GManager.instance.Start && !baka)
        {
            // Input stays blocked while the first captions are read.
            GManager.instance.canOparation = false;
            Step = 1;
            cardNameText.text = "Pixel RUN へようこそ！";
            baka = true;
            // The first caption stays for 5 seconds; after that, each case sets the wait before
            // the next one.
            Invoke("NextText",5.0f);
        }
    }
    private void NextText()
    {
        // canOparation is true only during steps 3, 6 and 10, the moving, jumping and dodging
        // windows. Each of these lasts 7 or 8 seconds, longer than the usual 5-second caption gap.
        switch(Step)
        {
            case 1:
                cardNameText.text = "僕の名前はスライム！よろしくね";
                Step++;
                Invoke("NextText",5.0f);
                break;

            case 2:
                cardNameText.text = "このゲームは、自動で前に進むプレイヤーを操作してゴールを目指すゲームだよ！";
                Step++;
                Invoke("NextText", 7.0f);
                break;

            case 3:
                cardNameText.text = "それじゃあ、まず最初に矢印キーで左右に移動してみよう！！";
                Step++;
                GManager.instance.canOparation = true;
                Invoke("NextText",8.0f);
                break;

            case 4:
                cardNameText.text = "そのちょうし！";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 5:
                cardNameText.text = "危ない！あんなところに穴がある！";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 6:
                cardNameText.text = "こんな時にはジャンプだ！";
                Step++;
                GManager.instance.canOparation = true;
                Invoke("NextText", 7.0f);
                break;

            case 7:
                cardNameText.text = "ナイスジャンプ！";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 8:
                cardNameText.text = "ん？あんなところに敵がいる！";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 9:
                cardNameText.text = "（まあ、本当は僕も敵キャラなんだけど…）";
                Step++;
                GManager.instance.canOparation = false;
                // The shortest gap, 2 seconds, is for this aside.
                Invoke("NextText", 2.0f);
                break;

            case 10:
                cardNameText.text = "これまでのアクションを駆使してよけろ！";
                Step++;
                GManager.instance.canOparation = true;
                Invoke("NextText", 8.0f);
                break;

            case 11:
                cardNameText.text = "危なかったね";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 12:
                cardNameText.text = "木箱をぶつけると敵を吹き飛ばすことができるけど…";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 6.0f);
                break;

            case 13:
                cardNameText.text = "ぶつかると結構痛いんだよね…";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 14:
                cardNameText.text = "あんまりぶつけないでほしいな";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 15:
                cardNameText.text = "あれは…メダルだ！";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 16:
                cardNameText.text = "メダルは各ステージに三枚あるんだ";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 17:
                cardNameText.text = "全部取れたらスゴイよ！";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 18:
                cardNameText.text = "ふう、このゲームの基本的なことは説明したから";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            case 19:
                cardNameText.text = "早速ステージ１に挑戦してみよう！";
                Step++;
                GManager.instance.canOparation = false;
                Invoke("NextText", 5.0f);
                break;

            // Schedules nothing more, so the chain stops here. It sets GOAL and marks index 0 of
            // clearStgae, which _DataSave neither saves nor loads.
            case 20:
                GManager.instance.GOAL = true;
                GManager.instance.clearStgae[0] = true;
                break;
        }
    }
}
