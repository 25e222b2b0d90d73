/*
 * Draws one of three medal icons, chosen by num, as filled or empty. On stage select it reads the
 * stored medal count for the current stage. Elsewhere it reads GManager's count for the current
 * play and plays a one-time animation when this icon is the one just earned. Each frame it resets
 * the icon to empty first, then fills it when num is not above the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class medal : MonoBehaviour
{
    private Image image;        //画像を変更する

    [SerializeField]
    private Sprite Star;        //取得してないメダルの画像
    [SerializeField]
    private Sprite SuperStar;   //取得したメダルの画像

    [SerializeField]
    private bool selectScene;   //ステージセレクトのメダル取得情報を更新するか

    /// <summary>
    /// Must be 1, 2 or 3; any other value keeps the empty icon.
    /// </summary>
    [SerializeField]
    private int num;            //メダルの数を区別するための変数: (メダル1:1)(メダル2:2)(メダル3:3)

    private Animator anim;

    private bool played; //取得演出流した否か

    void Start() {
        image = gameObject.GetComponent<Image>();
        played = false;

        // The Animator is fetched only outside stage select, and only that branch uses it.
        if (!selectScene) { anim = GetComponent<Animator>(); }
    }

    void Update()
    {
        // Resetting first means that a count which goes back to 0 shows empty icons again.
        image.sprite = Star;
        // Endless (999) and the tutorial (0) always show empty icons.
        if (GManager.instance.Stage != 999 && GManager.instance.Stage != 0) //エンドレスとチュートリアル以外のときに実行
        {
            if (selectScene) //ステージセレクトのとき
            {
                if (GManager.instance.medalNumber[GManager.instance.Stage] != 0)
                {
                    // Example: a count of 2 fills icons 1 and 2, while icon 3 keeps the empty
                    // sprite.
                    if (GManager.instance.medalNumber[GManager.instance.Stage] == 1 && num == 1)
                    {
                        image.sprite = SuperStar; //1個目のメダルを取得
                    }
                    if (GManager.instance.medalNumber[GManager.instance.Stage] == 2)
                    {
                        if (num == 1) { image.sprite = SuperStar; } //1個目のメダルを取得
                        if (num == 2) { image.sprite = SuperStar; } //2個目のメダルを取得
                    }
                    if (GManager.instance.medalNumber[GManager.instance.Stage] == 3)
                    {
                        if (num == 1) { image.sprite = SuperStar; } //1個目のメダルを取得
                        if (num == 2) { image.sprite = SuperStar; } //2個目のメダルを取得
                        if (num == 3) { image.sprite = SuperStar; return; } //3個目のメダルを取得
                    }
                }
            }
            else  //ステージセレクトのとき以外
            {
                if (GManager.instance.nowMedal != 0)
                {
                    // The animation plays only on the icon whose num equals the count. Earning a
                    // second medal animates icon 2, while icon 1 just stays filled.
                    if (GManager.instance.nowMedal == 1 && num == 1)
                    {
                        image.sprite = SuperStar;
                        if (!played)
                        {
                            // played stops the "play" bool from being set again every frame. It is
                            // never cleared, so each icon animates at most once per instance.
                            anim.SetBool("play", true); played = true; //演出再生
                        }
                    }
                    if (GManager.instance.nowMedal == 2)
                    {
                        if (num == 1) { image.sprite = SuperStar; }
                        if (num == 2)
                        {
                            image.sprite = SuperStar;
                            if (!played)
                            {
                                anim.SetBool("play", true); played = true;
                            }
                        }
                    }
                    if (GManager.instance.nowMedal == 3)
                    {
                        if (num == 1) { image.sprite = SuperStar; }
                        if (num == 2) { image.sprite = SuperStar; }
                        if (num == 3)
                        {
                            image.sprite = SuperStar;
                            if (!played)
                            {
                                anim.SetBool("play", true); played = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
