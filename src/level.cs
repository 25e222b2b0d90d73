/*
 * Each frame, compares GManager's level with the last value seen. On a change it shows the new
 * level and spawns a copy of the UP prefab.
 */
using UnityEngine;
using TMPro;

public class level : MonoBehaviour
{
    /// <summary>
    /// Starts at 0, so a starting level of 0 spawns nothing, while any other starting level causes
    /// one spawn on the first frame.
    /// </summary>
    private int old_Score; //レベルアップ演出を制御

    [SerializeField]
    private TextMeshProUGUI cardNameText;
    [SerializeField]
    private GameObject UP;

    void Update()
    {
        if(old_Score != GManager.instance.level) { //値が変わってたらUPobjectが出てくるんや
            old_Score = GManager.instance.level;
            cardNameText.text = GManager.instance.level.ToString();
            Instantiate(UP);
        }
    }
}
