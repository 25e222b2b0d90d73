/*
 * Shows the player's medal total as "n / 54" each time the object is enabled. MedalCalculation
 * sums medalNumber at indices 1 to 18, leaving out index 0 and anything past 18. It is public so
 * other scripts can read the same total.
 */
using UnityEngine;
using TMPro;

public class needMedal : MonoBehaviour //必要なメダルの累計枚数をカウントしてエンドレスかジェットパックの場合の必要数と比較するんや
{

    [SerializeField]
    private TextMeshProUGUI Text;

    void OnEnable()
    {
        // Recomputed on every enable, so medals won since the last showing appear when the panel
        // opens again.
        Text.text = MedalCalculation().ToString() + " / 54";
    }

    public int MedalCalculation()
    {
        return (GManager.instance.medalNumber[1] +
                GManager.instance.medalNumber[2] +
                GManager.instance.medalNumber[3] +
                GManager.instance.medalNumber[4] +
                GManager.instance.medalNumber[5] +
                GManager.instance.medalNumber[6] +
                GManager.instance.medalNumber[7] +
                GManager.instance.medalNumber[8] +
                GManager.instance.medalNumber[9] +
                GManager.instance.medalNumber[10] +
                GManager.instance.medalNumber[11] +
                GManager.instance.medalNumber[12] +
                GManager.instance.medalNumber[13] +
                GManager.instance.medalNumber[14] +
                GManager.instance.medalNumber[15] +
                GManager.instance.medalNumber[16] +
                GManager.instance.medalNumber[17] +
                GManager.instance.medalNumber[18]);
    }
}
