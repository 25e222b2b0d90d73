/*
 * Shows a live counter: the run score, or in coin mode either the run coins or the total coin
 * count, and makes the text pop each time the run value changes while Start is set. The pop sets
 * the scale to 0.5 and grows it back by 5 per second, reaching 1 after 0.1 seconds, and the scale
 * is clamped so it does not overshoot.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
  /// <summary>
  /// Holds the last value shown; it starts at 0, so the text is not rewritten until the value first
  /// differs from 0.
  /// </summary>
  private int old_Score;
  [SerializeField]
  private TextMeshProUGUI cardNameText;
  [SerializeField]
  private bool coin;//コインモード
  [SerializeField]
  private bool all;
  private void Update()
  {
    if (coin)
    {
      if (all)
      {
        cardNameText.text = GManager.instance.allCoin.ToString();
        return;
      }

      if (GManager.instance.Start)
      {
        if (this.transform.localScale.x < 1)
        {
          transform.localScale += new Vector3(5 * Time.deltaTime, 5 * Time.deltaTime, 5 * Time.deltaTime);
          if (transform.localScale.x > 1)
          {
            transform.localScale = new Vector3(1, 1, 1);
          }
        }
        if (old_Score != GManager.instance.coin)
        {
          old_Score = GManager.instance.coin;
          cardNameText.text = GManager.instance.coin.ToString();
          this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
      }
      return;
    }
    if (GManager.instance.Start)
    {
      if (this.transform.localScale.x < 1)
      {
        transform.localScale += new Vector3(5 * Time.deltaTime, 5 * Time.deltaTime, 5 * Time.deltaTime);
        if (transform.localScale.x > 1)
        {
          transform.localScale = new Vector3(1, 1, 1);
        }
      }
      if (old_Score != GManager.instance.Score)
      {
        old_Score = GManager.instance.Score;
        cardNameText.text = GManager.instance.Score.ToString();
        // The pop is skipped in the three special modes, but the number still updates.
        if (GManager.instance.Stage != 999 && GManager.instance.Stage != 9999 && GManager.instance.Stage != 99999)
        {
          this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
      }
    }
  }
}
