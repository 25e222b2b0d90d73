/*
 * Fills one result-screen text, chosen by item, from the shared GManager.instance values. Awake
 * writes the score, coins, defeated enemies or a grade. Start sends the score of the 9999 and
 * 99999 modes to the ranking with board numbers 1 and 2, and writes the best-score labels. The 999
 * mode sends its score in Awake instead, with no board number.
 */
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour
{
  /// <summary>
  /// Selects what this text shows: 1 is the score, 2 the coins, 3 the defeated enemies and 4 the
  /// grade, all in Awake; 5 to 8 are best scores set in Start. Other values leave the text
  /// unchanged.
  /// </summary>
  [SerializeField] private int item;
  [SerializeField] private TextMeshProUGUI cardNameText;

  private void Awake()
  {

    switch (item)
    {
      case 1://スコア
        // The score is only sent to the ranking for the three special modes; ordinary stages only
        // show the number.
        cardNameText.text = GManager.instance.Score.ToString();
        if (GManager.instance.Stage == 999)
        {
          RankingLoader.Instance.SendScoreAndShowRanking(GManager.instance.Score);
          Debug.Log("999");
        }
        break;

      case 2://コイン
        cardNameText.text = GManager.instance.coin.ToString();
        // The coin count is cleared once it is shown, so anything reading GManager.instance.coin
        // afterwards sees 0.
        GManager.instance.coin = 0;
        break;
      
      case 3://倒した敵を表示
        cardNameText.text = GManager.instance.killSlime.ToString();
        break;
      
      case 4://評価
        // Grades use a ladder of independent checks in rising order, so each passed threshold
        // overwrites the one before and the highest wins. Example: a 999-mode score of 30000
        // passes 2000, 5000, 15000 and 25000 but not 35000, and ends at A in yellow. Comparisons
        // are strict, so a score of exactly 2000 or lower, or any other stage, leaves the text as
        // it was set in the scene.
        if (GManager.instance.Stage == 999)//Endless
        {
          if (GManager.instance.Score > 2000)
          {
            cardNameText.text = "D";
            cardNameText.color = Color.white;
          }
          if (GManager.instance.Score > 5000)
          {
            cardNameText.text = "C";
            cardNameText.color = Color.green;
          }
          if (GManager.instance.Score > 15000)
          {
            cardNameText.text = "B";
            cardNameText.color = Color.blue;
          }
          if (GManager.instance.Score > 25000)
          {
            cardNameText.text = "A";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 35000)
          {
            cardNameText.text = "A+";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 45000)
          {
            cardNameText.text = "A++";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 60000)
          {
            cardNameText.text = "S";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 80000)
          {
            cardNameText.text = "S+";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 100000)
          {
            cardNameText.text = "S++";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 140000)
          {
            cardNameText.text = "Excellent";
            cardNameText.color = Color.red;
          }
        }
        // The 9999 mode uses the same ladder with lower steps; a score of 20000 passes 16000 but
        // not 22000 and ends at A.
        if (GManager.instance.Stage == 9999)//Jet
        {
          if (GManager.instance.Score > 1000)
          {
            cardNameText.text = "D";
            cardNameText.color = Color.white;
          }
          if (GManager.instance.Score > 4000)
          {
            cardNameText.text = "C";
            cardNameText.color = Color.green;
          }
          if (GManager.instance.Score > 8000)
          {
            cardNameText.text = "B";
            cardNameText.color = Color.blue;
          }
          if (GManager.instance.Score > 16000)
          {
            cardNameText.text = "A";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 22000)
          {
            cardNameText.text = "A+";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 28000)
          {
            cardNameText.text = "A++";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 38000)
          {
            cardNameText.text = "S";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 48000)
          {
            cardNameText.text = "S+";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 55000)
          {
            cardNameText.text = "S++";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 65000)
          {
            cardNameText.text = "Excellent";
            cardNameText.color = Color.red;
          }
        }
        // The 99999 mode has its own steps; a score of 50000 passes 41000 but not 54000 and ends
        // at S in blue.
        if (GManager.instance.Stage == 99999)//fever
        {
          if (GManager.instance.Score > 1000)
          {
            cardNameText.text = "D";
            cardNameText.color = Color.white;
          }
          if (GManager.instance.Score > 4000)
          {
            cardNameText.text = "C";
            cardNameText.color = Color.green;
          }
          if (GManager.instance.Score > 9000)
          {
            cardNameText.text = "B";
            cardNameText.color = Color.blue;
          }
          if (GManager.instance.Score > 15000)
          {
            cardNameText.text = "A";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 24000)
          {
            cardNameText.text = "A+";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 32000)
          {
            cardNameText.text = "A++";
            cardNameText.color = Color.yellow;
          }

          if (GManager.instance.Score > 41000)
          {
            cardNameText.text = "S";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 54000)
          {
            cardNameText.text = "S+";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 65000)
          {
            cardNameText.text = "S++";
            cardNameText.color = Color.blue;
          }

          if (GManager.instance.Score > 80000)
          {
            cardNameText.text = "Excellent";
            cardNameText.color = Color.red;
          }
        }
        break;
    }
  }

  /// <summary>
  /// Runs after Awake, so for item 1 the score text is already written when these two modes send
  /// their scores.
  /// </summary>
  private void Start()
  {
    if (item == 1)
    {
      if (GManager.instance.Stage == 9999)
      {
        RankingLoader.Instance.SendScoreAndShowRanking(GManager.instance.Score, 1);
        Debug.Log("9999");
      }
      if (GManager.instance.Stage == 99999)
      {
        RankingLoader.Instance.SendScoreAndShowRanking(GManager.instance.Score, 2);
        Debug.Log("99999");
      }
    }
    // Items 5 and 6 both show EndlessBestScore, 5 with the label prefix and 6 as the bare number;
    // 7 and 8 show the jet and fever bests with the prefix.
    if (item == 5)
    {
      cardNameText.text = "ベスト：" + GManager.instance.EndlessBestScore.ToString();
    }
    if (item == 6)
    {
      cardNameText.text = GManager.instance.EndlessBestScore.ToString();
    }
    if (item == 7)
    {
      cardNameText.text = "ベスト：" + GManager.instance.JetBestScore.ToString();
    }
    if (item == 8)
    {
      cardNameText.text = "ベスト：" + GManager.instance.FeverBestScore.ToString();
    }
  }
}
