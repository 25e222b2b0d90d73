/*
 * Tests menu buttons (OptionTitle ids from Button), the "StageX" intro card and the scene changes
 * that follow. The StageX builder reads the goalLine field each time it builds, so a test flips it
 * before clicking to get the goal text instead of the stage name. Intro waits for the fade into
 * StageX, takes the card text one frame later, then waits for the card to hand off and returns the
 * next scene name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    private TextMeshProUGUI card;
    private SpriteRenderer image;
    private bool goalLine;
    private readonly Sprite tutorial = new Sprite(), endless = new Sprite(), jetPack = new Sprite(), fever = new Sprite();
    /// <summary>
    /// One sprite per stage number; stage 2 is expected to show stages[2].
    /// </summary>
    private readonly Sprite[] stages = new Sprite[40];

    public StartTests()
    {
        for (int i = 0; i < stages.Length; i++) stages[i] = new Sprite();
        Host.RegisterScene("StageX", () =>
        {
            card = Text("Card");
            card.gameObject.AddComponent<introduction>().Set("cardNameText", card).Set("dificulty", goalLine);
            image = Make<SpriteRenderer>("StageImage");
            image.gameObject.AddComponent<StageXimage>().Set("Tutorial", tutorial).Set("Stage", stages)
                .Set("Endless", endless).Set("JetPack", jetPack).Set("FEVER", fever);
        });
    }

    private static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>Through the fade to the intro card, then on to the scene it leads to.</summary>
    private string Intro(out string shown)
    {
        // 1.1 seconds covers the fade into StageX. A further 2.6 seconds lets the card move on.
        Host.Run(1.1f);
        Assert.Equal("StageX", Scene());
        Host.Frame();
        shown = card.text;
        Host.Run(2.6f);
        return Scene();
    }

    [Fact]
    public void AStageButtonResetsTheRunAndTheIntroCardLeadsToTheStage()
    {
        // Button 15 resets the run state and all flags and sets stage 1. After 0.9 seconds the
        // fade has not finished and the active scene name is still empty.
        gm.Score = 500;
        gm.coin = 3;
        gm.killSlime = 2;
        gm.level = 4;
        gm.GOAL = gm.Death = gm.Start = true;
        Click(Button(15));
        // The stage-1 card reads "1 - 1" and leads to RunScene.
        Assert.Equal((1, 0, 0, 0, 0), (gm.Stage, gm.Score, gm.coin, gm.killSlime, gm.level));
        Assert.False(gm.GOAL || gm.Death || gm.Start);
        Host.Run(0.9f);
        Assert.Equal("", Scene());

        Assert.Equal("RunScene", Intro(out string shown));
        Assert.Equal("1 - 1", shown);
    }

    [Fact]
    public void ModeButtonsLeadThroughTheirCardToTheirScene()
    {
        // Button 34 sets stage 9999 and shows the JetPack card. Button 42 shows the fever card.
        // Button 35 sets stage 999 and resets score and cheat. Button 32 also sets 999 but starts
        // at 50000 with cheat on.
        Click(Button(34));
        Assert.Equal("JetPack", Intro(out string shown));
        Assert.Equal(("ジェットパック", 9999, jetPack), (shown, gm.Stage, image.sprite));
        Click(Button(42));
        Assert.Equal("Fever", Intro(out shown));
        Assert.Equal(("フィーバー！", fever), (shown, image.sprite));
        Click(Button(35));
        Assert.Equal("Endless", Intro(out shown));
        Assert.Equal(("エンドレス", 999, 0, false, endless), (shown, gm.Stage, gm.Score, gm.cheat, image.sprite));
        Click(Button(32));
        Assert.Equal((999, 50000, true), (gm.Stage, gm.Score, gm.cheat));
    }

    [Fact]
    public void CardsNameTheTutorialStagesAndCreditsOrShowTheGoalLine()
    {
        // Button 23 shows the tutorial card and then RunScene. Button 22 sets stage 39 for the
        // credits. Loading StageX directly at stage 2 gives "1 - 2".
        Click(Button(23));
        Assert.Equal("RunScene", Intro(out string shown));
        Assert.Equal(("チュートリアル", tutorial), (shown, image.sprite));
        Click(Button(22));
        Intro(out shown);
        Assert.Equal(("クレジット", 39), (shown, gm.Stage));
        gm.Stage = 2;
        Host.LoadScene("StageX");
        Host.Frame();
        Assert.Equal(("1 - 2", stages[2]), (card.text, image.sprite));

        // With goalLine set, the next build shows the goal text for both the jetpack card and
        // Button 16's card.
        goalLine = true;
        Click(Button(34));
        Intro(out shown);
        Assert.Equal("大空に飛び出せ！", shown);
        Click(Button(16));
        Intro(out shown);
        Assert.Equal("ゴールを目指せ！", shown);
    }

    [Fact]
    public void ClearButtonsMarkTheStageAndMoveOn()
    {
        // Button 13 marks stage 4 cleared, moves to 5, resets score, hides itself and fades into
        // StageX.
        gm.Stage = 4;
        gm.Score = 300;
        OptionTitle next = Button(13);
        Click(next);
        Assert.True(gm.clearStgae[4]);
        Assert.Equal((5, 0), (gm.Stage, gm.Score));
        Assert.False(next.gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.Equal("StageX", Scene());

        // Button 5 also marks and advances, and restores timeScale from 0 to 1. On stage 999 it
        // leaves the stage alone and goes to TitleMenu.
        Time.timeScale = 0;
        Click(Button(5));
        Assert.True(gm.clearStgae[5]);
        Assert.Equal((6, 1f), (gm.Stage, Time.timeScale));
        gm.Stage = 999;
        Click(Button(5));
        Assert.Equal(999, gm.Stage);
        Host.Run(0.6f);
        Assert.Equal("TitleMenu", Scene());
    }

    [Fact]
    public void RetryAndAssistButtonsRestartTheRightStage()
    {
        // Button 29 retries stage 9999 with score reset, but from stage 3 it sends the run to
        // 99999.
        gm.Stage = 9999;
        gm.Score = 70;
        Click(Button(29));
        Assert.Equal((9999, 0), (gm.Stage, gm.Score));
        gm.Stage = 3;
        Click(Button(29));
        Assert.Equal(99999, gm.Stage);

        // Button 44 clears stage 7 and resets assist and hereMissCount but keeps the stage. Button
        // 45 then advances to 8.
        gm.Stage = 7;
        gm.assist = true;
        gm.hereMissCount = 20;
        Click(Button(44));
        Assert.True(gm.clearStgae[7]);
        Assert.Equal((false, 0, 7), (gm.assist, gm.hereMissCount, gm.Stage));
        Click(Button(45));
        Assert.Equal(8, gm.Stage);

        // Button 2 resets score and Death, and RunScene follows after 0.3 seconds.
        gm.Score = 40;
        gm.Death = true;
        Click(Button(2));
        Assert.Equal((0, false), (gm.Score, gm.Death));
        Host.Run(0.3f);
        Assert.Equal("RunScene", Scene());
    }

    [Fact]
    public void NextStageAndTheFadeSampleMoveOn()
    {
        // NextStage advances from 2 to 3 and clears GOAL, reaching StageX after 2.1 seconds.
        // FadeScene leads to "Scene1".
        gm.Stage = 2;
        gm.GOAL = true;
        Make<Scene>().NextStage();
        Assert.Equal((3, false), (gm.Stage, gm.GOAL));
        Host.Run(2.1f);
        Assert.Equal("StageX", Scene());
        Make<FadeSample>().FadeScene();
        Host.Run(2.1f);
        Assert.Equal("Scene1", Scene());
    }
}
