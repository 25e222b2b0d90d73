/*
 * Tests the results screen, the ranking boards, the score value types and the trophy awards.
 * ResultTests registers a "Result" scene with eight Result fields. Each field starts as "scene",
 * so a field its Result leaves alone still reads "scene". Results sets stage and score before
 * loading, and Rows reads the ranking nodes back as text. TrophyTests builds one Trophy with the
 * Notice prefab and uses Awarded to clear achievements, apply a state and list what was granted.
 * Counting Notice clones shows how many awards were announced.
 */
using System;
using System.Linq;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResultTests : GameTest
{
    /// <summary>
    /// Nine slots so the index equals the item number 1–8; slot 0 stays null and is skipped when
    /// comparing.
    /// </summary>
    private readonly TextMeshProUGUI[] fields = new TextMeshProUGUI[9];

    public ResultTests()
    {
        Host.RegisterScene("Result", () =>
        {
            for (int item = 1; item <= 8; item++)
            {
                fields[item] = Text("Field" + item);
                fields[item].text = "scene";
                fields[item].gameObject.AddComponent<Result>().Set("item", item).Set("cardNameText", fields[item]);
            }
        });
    }

    private static string[] Rows()
    {
        // Each row joins rank, ":" and score, followed by the name text. The expected rows carry
        // no name part.
        return RankingLoader.Instance.GetComponentsInChildren<RankingNode>().Select(n => n.NoText.text + ":" + n.ScoreText.text + n.NameText.text).ToArray();
    }

    [Fact]
    public void AModeDeathShowsTheResultsAndRanksTheScore()
    {
        // Stage 9999 is the jetpack mode, the stage the JetPack button sets in StartTests. 2.62
        // seconds passes the countdown.
        gm.Stage = 9999;
        Play p = null;
        Host.Build(() => p = BuildPlay());
        Host.Run(2.62f);
        gm.Score = 30000;
        gm.coin = 5;
        gm.killSlime = 3;
        gm.EndlessBestScore = 100;
        gm.FeverBestScore = 200;
        Host.Collide(p.runner, p.death);
        Host.Run(2.02f);
        Assert.Equal("Result", SceneManager.GetActiveScene().name);
        // The death leads to the Result scene, stores 30000 as JetBestScore and counts one play.
        Assert.Equal((30000, 1), (gm.JetBestScore, gm.endlessPlayCount));
        Host.Frame();
        // Fields 1–8 show score, coins, slimes and grade, then the best-score texts. The one-frame
        // wait lets each Result fill its field, after which coin is cleared.
        Assert.Equal(new[] { "30000", "5", "3", "A++", "ベスト：100", "100", "ベスト：30000", "ベスト：200" }, fields.Skip(1).Select(f => f.text));
        Assert.Equal(0, gm.coin);
        Assert.Equal(new[] { "1:30000" }, Rows());
    }

    private void Results(int stage, int score)
    {
        gm.Stage = stage;
        gm.Score = score;
        Host.LoadScene("Result");
        Host.Frame();
    }

    [Fact]
    public void GradesFollowEachModesThresholds()
    {
        // The same 30000 grades "A" in yellow on stage 999 but "A+" on stage 99999. 140001 gives
        // "Excellent" in red. 2000 on stage 999, and any score on stage 3, leave the field
        // untouched.
        Results(999, 30000);
        Assert.Equal(("A", Color.yellow), (fields[4].text, fields[4].color));
        Results(99999, 30000);
        Assert.Equal("A+", fields[4].text);
        Results(999, 140001);
        Assert.Equal(("Excellent", Color.red), (fields[4].text, fields[4].color));
        Results(999, 2000);
        Assert.Equal("scene", fields[4].text);
        Results(3, 90000);
        Assert.Equal("scene", fields[4].text);
    }

    [Fact]
    public void EachModeRanksOnItsOwnBoardBestFirst()
    {
        // Each stage number keeps its own board, sorted best first: three stage 999 runs give 700,
        // 600, 500. The stage 9999 and 99999 boards stay separate.
        Results(999, 500);
        Results(99999, 900);
        Results(999, 700);
        Results(999, 600);
        Host.Frame();
        Assert.Equal(new[] { "1:700", "2:600", "3:500" }, Rows());
        Results(9999, 100);
        Host.Frame();
        Assert.Equal(new[] { "1:100" }, Rows());
        Results(99999, 800);
        Host.Frame();
        Assert.Equal(new[] { "1:900", "2:800" }, Rows());
        // Eleven more scores still show only 10 rows.
        for (int i = 0; i < 11; i++) RankingLoader.Instance.SendScoreAndShowRanking(i);
        Host.Frame();
        Assert.Equal(10, Rows().Length);
    }

    [Fact]
    public void ScoresGiveTheirDisplayAndSaveTexts()
    {
        // NumberScore formats the display text with its optional format but saves the raw number.
        // TimeScore saves TimeSpan ticks: 90 s × 10,000,000 ticks per second = 900000000, while
        // display uses "mm:ss" to give "01:30".
        Assert.Equal(("42", "42"), (new NumberScore(42).TextForDisplay, new NumberScore(42).TextForSave));
        Assert.Equal(("0042", "42"), (new NumberScore(42, "0000").TextForDisplay, new NumberScore(42, "0000").TextForSave));
        var time = new TimeScore(TimeSpan.FromSeconds(90), "mm:ss");
        Assert.Equal(("01:30", "900000000", 900000000d), (time.TextForDisplay, time.TextForSave, time.Value));
        Assert.Equal(ScoreType.Time, time.Type);
    }
}

public class TrophyTests : GameTest
{
    private readonly GameObject notice = Host.Prefab("Notice");

    public TrophyTests()
    {
        Host.Build(() => Make<Trophy>().Set("GetUI", notice));
    }

    /// <summary>
    /// Clearing achievements first makes the result list only this state's awards. Three frames let
    /// Trophy check. Resetting GOAL and Death keeps the next call from seeing stale triggers.
    /// </summary>
    private int[] Awarded(Action state)
    {
        Array.Clear(gm.achievements);
        state();
        Host.Frames(3);
        gm.GOAL = gm.Death = false;
        return Enumerable.Range(0, gm.achievements.Length).Where(i => gm.achievements[i]).ToArray();
    }

    /// <summary>
    /// Holds trophies 1–18 except one; trophy 21 needs all 18.
    /// </summary>
    private void HoldOneToEighteenBut(int missing)
    {
        for (int i = 1; i <= 18; i++) gm.achievements[i] = i != missing;
    }

    [Fact]
    public void AJetpackDeathAwardsItsLadderOnceEach()
    {
        Image held = null;
        Sprite heldSprite = new Sprite();
        // A TrophyUI with UInum 28 switches its image to the Held sprite once trophy 28 is
        // awarded.
        Host.Build(() => held = Make<Image>().gameObject.AddComponent<TrophyUI>().Set("Held", heldSprite).Set("UInum", 28).GetComponent<Image>());
        // A jetpack death at 30000 awards 25 through 28, and each award spawns one notice.
        Assert.Equal(new[] { 25, 26, 27, 28 }, Awarded(() => { gm.Stage = 9999; gm.Score = 30000; gm.Death = true; }));
        Assert.Equal(4, Host.Objects("Notice(Clone)").Length);
        Assert.Same(heldSprite, held.sprite);
    }

    [Fact]
    public void TheOtherModesAwardTheirLaddersOnDeath()
    {
        Assert.Equal(new[] { 2, 3, 4, 7, 20 }, Awarded(() => { gm.Stage = 999; gm.Score = 50000; gm.Death = true; }));
        Assert.Equal(new[] { 2, 8, 9, 16 }, Awarded(() => { gm.Stage = 999; gm.Score = 5000; gm.killSlime = 100; gm.coin = 200; gm.level = 10; gm.Death = true; }));
        Assert.Equal(new[] { 30, 31, 32 }, Awarded(() => { gm.Stage = 99999; gm.Score = 30000; gm.Death = true; }));
        Assert.Equal(new[] { 14, 15, 17 }, Awarded(() => { gm.Stage = 8; gm.missCount = 500; gm.endlessPlayCount = 100; gm.Death = true; }));
        Assert.Empty(Awarded(() => { gm.Stage = 10; gm.missCount = 499; gm.endlessPlayCount = 99; gm.Death = true; }));

        // With 16 missing the run cannot complete 1–18, so there is no 21. With 14 missing, the
        // run awards 14, which completes the set and adds 21, so two new notices appear.
        Assert.DoesNotContain(21, Awarded(() => { HoldOneToEighteenBut(16); gm.Stage = 8; gm.missCount = 500; gm.Death = true; }));
        int notices = Host.Objects("Notice(Clone)").Length;
        Assert.Contains(21, Awarded(() => { HoldOneToEighteenBut(14); gm.Stage = 8; gm.missCount = 500; gm.Death = true; }));
        Assert.Equal(notices + 2, Host.Objects("Notice(Clone)").Length);
    }

    [Fact]
    public void GoalRulesAwardTheirTrophies()
    {
        gm.control = true;
        gm.Score = 10;
        // Reaching the goal on stage 0 awards 1.
        Assert.Equal(new[] { 1 }, Awarded(() => { gm.Stage = 0; gm.GOAL = true; }));
        gm.Stage = 3;
        // Three medals on stages 1–10 award 10. Extending to stages 11–21 also awards 11 and 12.
        for (int i = 1; i <= 10; i++) gm.medalNumber[i] = 3;
        Assert.Equal(new[] { 10 }, Awarded(() => gm.GOAL = true));
        for (int i = 11; i <= 21; i++) gm.medalNumber[i] = 3;
        Assert.Equal(new[] { 10, 11, 12 }, Awarded(() => gm.GOAL = true));
        Array.Clear(gm.medalNumber);
        // The last two goals award 22 and 23 both times. 13, 18 and 19 come only with the first
        // state, and 24 only with the second.
        Assert.Equal(new[] { 13, 18, 19, 22, 23 }, Awarded(() => { gm.jumpCount = 45; gm.control = false; gm.Score = 0; gm.allCoin = 10000; gm.GOAL = true; }));
        Assert.Equal(new[] { 22, 23, 24 }, Awarded(() => { gm.jumpCount = 44; gm.control = true; gm.Score = 1; gm.allCoin = 50000; gm.GOAL = true; }));
    }
}
