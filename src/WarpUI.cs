/*
 * Runs a warp menu with a selection index from 0 to 6. While the object named "Button (2)" has
 * focus, tilting the horizontal stick moves the index one step; the on-screen arrows do the same
 * through selectNumChange. Every frame the card label and image are refreshed from arrays indexed
 * by that index. On click, OnClick fades the screen and asks the stage-number UI to warp to the
 * stage mapped from the index. All three methods share the same Select value.
 */
using UnityEngine;
using TMPro;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WarpUI : MonoBehaviour
{
    [SerializeField]
    private StageNumUI SNUI;   //インスペクターでステージナンバーのUIをアタッチするんやで

    public void OnClick()
    {
        // Each index maps to a fixed stage number passed to Warp. For example, Select 2 warps to 2
        // and Select 0 warps to 9. An index outside 0 to 6 matches no case, so nothing happens.
        switch (Select)//セレクトの数字によって押したボタンが何番目か区別してるんや
        {
            case 0:
                FadeManager.Instance.Load(0.25f);
                SNUI.Warp(9);
                break;
            case 1:
                FadeManager.Instance.Load(0.25f);
                SNUI.Warp(10);
                break;
            case 2:
                FadeManager.Instance.Load(0.25f);
                SNUI.Warp(2);
                break;
            case 3:
                FadeManager.Instance.Load(0.25f);
                SNUI.Warp(4);
                break;
            case 4:
                FadeManager.Instance.Load(0.25f);
                SNUI.Warp(11);
                break;
            case 5:
                FadeManager.Instance.Load(0.25f);
                SNUI.Warp(6);
                break;
            case 6:
                FadeManager.Instance.Load(0.25f);
                SNUI.Warp(12);
                break;
        }
    }

    /// <summary>
    /// Holds the last horizontal axis value. A step happens only when this was exactly 0, so a held
    /// stick moves one step and then waits until it returns to rest.
    /// </summary>
    private float h;
    private int Select;

    void Update()
    {
        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.name == "Button (2)")
        {
            if (h == 0)//スティックを倒してなければ実行
            {
                h = CrossPlatformInputManager.GetAxis("Horizontal");//コントローラーのスティック(横)を検出

                if (h > 0)//右に倒してたら
                {
                    Select++;
                    if (Select > 6) //一番上に逹したら一番下に
                    {
                        Select = 0;
                    }
                }
                if (h < 0)//左に倒してたら
                {
                    Select--;
                    if (Select < 0) //一番下に逹したら一番上に
                    {
                        Select = 6;
                    }
                }
            }
            // Reading the axis again after a step stores the current tilt. The next frame then
            // skips stepping until the stick is centred.
            h = CrossPlatformInputManager.GetAxis("Horizontal");//コントローラーのスティック(横)を検出
        }
        //ボタンによってカードの名前等を変更してるんや
        cardNameText.text = LocationText[Select];
        image.sprite      = sprite[Select];
    }

    /// <summary>
    /// Uses the same wrap as the stick: plus at 6 goes to 0, and minus at 0 goes to 6.
    /// </summary>
    public void selectNumChange(bool plus)
    {
        if (plus) Select++;
        else      Select--;
        if (Select > 6)//一番上に逹したら一番下に
        {
            Select = 0;
        }
        if (Select < 0)//一番下に逹したら一番上に
        {
           Select = 6;
        }
    }

    [SerializeField]
    private string[] LocationText;
    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite[] sprite;
    [SerializeField]
    private TextMeshProUGUI cardNameText;
}
