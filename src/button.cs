/*
 * On each enable, if a button is assigned in the inspector, selects the Button on this same object
 * so that keyboard or controller navigation starts there.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class button : MonoBehaviour
{
    //一番最初に選ばれてるボタンを設定するんや
    public Button FirstSelectButton;

    void OnEnable()
    {
        //FirstSelectButtonがNullじゃないなら
        if (FirstSelectButton != null)
        {
            //同じオブジェクトのボタンをとる
            FirstSelectButton = GetComponent<Button>();
            //指定したボタンを選択状態にする
            FirstSelectButton.Select();
        }
    }
}
