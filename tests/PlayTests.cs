/*
 * Tests the in-run scene. The constructor registers a "RunScene" builder that creates the play
 * rig, hands the 41 stage prefabs to StageManager and attaches the HUD components. Each test loads
 * a stage through Load, which sets gm.Stage before the scene builds so the scene reads the right
 * stage. StartRun then advances past the ready countdown. Tests drive input, triggers and
 * collisions through Host, then check the shared GManager (gm), the one-shots the audio sources
 * recorded, and the HUD text. Every scene load rebuilds the objects and reassigns the fields, so
 * they always point at the latest load.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    private Play p;
    private TextMeshProUGUI readyText, scoreText, coinText, levelText, tutorialText;
    private Image[] medals;
    private AudioSource loop;
    private Particle particle;
    /// <summary>
    /// Both skybox materials are kept so a test can check which one Ready assigned to
    /// RenderSettings; stage 6 expects sky2.
    /// </summary>
    private readonly Material sky1 = new Material(), sky2 = new Material();

    public PlayTests()
    {
        // Index i holds prefab "Stage(i+1)". Loading stage 2 is expected to give exactly one
        // "Stage2(Clone)", so stage numbers match prefab names.
        var stages = new GameObject[41];
        for (int i = 0; i < stages.Length; i++) stages[i] = Host.Prefab("Stage" + (i + 1));
        GameObject up = Host.Prefab("Up");
        // The lambda runs on every LoadScene, including the reload after a miss, so HUD objects
        // and fields are recreated each time.
        Host.RegisterScene("RunScene", () =>
        {
            p = BuildPlay();
            Make<StageManager>().Set("Stages", stages);
            readyText = Text("Ready");
            readyText.gameObject.AddComponent<Ready>().Set("cardNameText", readyText).Set("skybox1", sky1).Set("skybox2", sky2);
            scoreText = Text("Score");
            scoreText.gameObject.AddComponent<Score>().Set("cardNameText", scoreText);
            coinText = Text("Coins");
            // The same Score component with its coin flag set shows the coin count instead of the
            // score.
            coinText.gameObject.AddComponent<Score>().Set("cardNameText", coinText).Set("coin", true);
            levelText = Text("Level");
            levelText.gameObject.AddComponent<level>().Set("cardNameText", levelText).Set("UP", up);
            medals = new Image[3];
            // Medal numbers run from 1 to 3 while the array is 0-based, so medals[n - 1] holds
            // medal n.
            for (int n = 1; n <= 3; n++)
            {
                medals[n - 1] = Make<Image>("Medal" + n);
                medals[n - 1].gameObject.AddComponent<Animator>();
                medals[n - 1].gameObject.AddComponent<medal>().Set("num", n).Set("Star", new Sprite { name = "star" }).Set("SuperStar", new Sprite { name = "super" });
            }
            loop = Make<AudioSource>("Loop");
            loop.gameObject.AddComponent<loopBGM>();
            particle = Make<Particle>("Particle");
            tutorialText = Text("Tutorial");
            tutorialText.gameObject.AddComponent<tutorial>().Set("Bunsyou", true).Set("cardNameText", tutorialText);
        });
    }

    /// <summary>
    /// gm.Stage must be set before LoadScene because the scene's components read it while they
    /// build. The single frame lets their start logic run.
    /// </summary>
    private void Load(int stage)
    {
        gm.Stage = stage;
        Host.LoadScene("RunScene");
        Host.Frame();
    }

    /// <summary>
    /// 2.6 seconds clears the countdown. The first test shows gm.Start turning true between 2.4 and
    /// 2.52 seconds.
    /// </summary>
    private void StartRun()
    {
        Host.Run(2.6f);
        Assert.True(gm.Start);
    }

    /// <summary>
    /// Read fresh on each access because a miss reloads the scene and replaces the runner object.
    /// </summary>
    private Vector3 Velocity { get { return p.runner.GetComponent<Rigidbody>().velocity; } }

    [Fact]
    public void AStagePlaysFromTheReadyCallToTheGoal()
    {
        // The ready sound plays on load. The run starts only after the countdown, with "Start"
        // text and music.
        Load(2);
        Assert.Single(Host.Objects("Stage2(Clone)"));
        Assert.Equal(p.ready, p.runnerAudio.oneShots[0]);
        Host.Run(2.4f);
        Assert.False(gm.Start);
        Host.Run(0.12f);
        Assert.True(gm.Start);
        Assert.Equal("Start", readyText.text);
        Assert.Contains(p.music, p.bgmAudio.oneShots);

        Host.Press("Jump");
        // Two frames let input be read and then physics apply it; the first jump gives an upward
        // velocity of exactly 12.
        Host.Frames(2);
        Assert.Equal(12f, Velocity.y);
        Assert.Equal(p.jump1, p.runnerAudio.oneShots.Last());

        GameObject[] pickups = null;
        Host.Build(() => pickups = new[] { Box<Coin>("Coin", "coin", Vector3.zero, Vector3.one).gameObject, Box<Coin>("Coin", "coin", Vector3.zero, Vector3.one).gameObject,
            Box<StageMedal>("Medal", "Untagged", Vector3.zero, Vector3.one).gameObject, Box<StageMedal>("Medal", "Untagged", Vector3.zero, Vector3.one).gameObject });
        // A trigger from a crate tagged "box" must not collect the coin: it survives and gm.coin
        // stays 0.
        Host.Trigger(pickups[0], Box<BoxCollider>("Crate", "box", Vector3.zero, Vector3.one).gameObject);
        Host.Frame();
        Assert.True(pickups[0] != null);
        Assert.Equal(0, gm.coin);
        foreach (GameObject pickup in pickups) Host.Trigger(pickup, p.runner);
        Host.Frame();
        Assert.DoesNotContain(pickups, pickup => pickup != null);
        // Two coins make the coin text "2". Two StageMedal pickups light medals[1], the second
        // medal, with the super sprite.
        Assert.Equal(("2", "super"), (coinText.text, medals[1].sprite.name));
        gm.Score = 700;
        gm.TotalScore = 100;
        gm.allCoin = 5;
        Host.Collide(p.runner, p.goalLine);
        Host.Frame();
        Assert.True(gm.GOAL);
        Assert.True(p.goal.activeSelf && p.buttons.activeSelf);
        Assert.Equal(p.goalSound, p.runnerAudio.oneShots.Last());
        // Worked numbers: TotalScore 100 + Score 700 = 800, allCoin 5 + 2 collected coins = 7, and
        // stage 2 records 2 medals.
        Assert.Equal((2, 800, 7), (gm.medalNumber[2], gm.TotalScore, gm.allCoin));
        // Reaching the goal again with fewer medals leaves the stored count at 2, so the best
        // result is kept.
        gm.nowMedal = 1;
        Host.Collide(p.runner, p.goalLine);
        Host.Frame();
        Assert.Equal(2, gm.medalNumber[2]);
    }

    [Fact]
    public void JumpsCycleThroughThreeSoundsAndNeedTheFloor()
    {
        // The jump sounds cycle jump1, jump2, jump3 and back to jump1, and each jump adds to
        // jumpCount. Root motion is off right after a jump and back on one frame later.
        Load(3);
        StartRun();
        foreach (AudioClip expected in new[] { p.jump1, p.jump2, p.jump3, p.jump1 })
        {
            Host.Press("Jump");
            Host.Frames(2);
            Assert.Equal(expected, p.runnerAudio.oneShots.Last());
        }
        Assert.Equal(4, gm.jumpCount);
        Assert.False(p.runner.GetComponent<Animator>().applyRootMotion);
        Host.Frame();
        Assert.True(p.runner.GetComponent<Animator>().applyRootMotion);

        // With the floor gone the runner is airborne: a jump press is ignored and OnGround is
        // false.
        p.floor.SetActive(false);
        Host.Frames(2);
        Host.Press("Jump");
        Host.Frames(2);
        Assert.Equal(4, gm.jumpCount);
        Assert.False(p.runner.GetComponent<Animator>().GetBool("OnGround"));
    }

    [Fact]
    public void AMissReloadsTheStageAndTheTwentiethOnAnUnclearedStageTurnsAssistOn()
    {
        Load(3);
        StartRun();
        // Worked numbers: Score 300 and coin 4 give a sum of 304 for TotalScore plus allCoin, and
        // coin drops to 0. Both miss counters reach 1.
        gm.Score = 300;
        gm.coin = 4;
        Host.Collide(p.runner, p.death);
        Assert.True(gm.Death);
        Assert.Equal((1, 1, 0, 304), (gm.missCount, gm.hereMissCount, gm.coin, gm.TotalScore + gm.allCoin));
        Assert.True(p.miss.activeSelf);
        // A miss spawns 12 MissEffect clones and moves the runner to y = 1000.
        Assert.Equal(12, Host.Objects("MissEffect(Clone)").Length);
        Assert.Equal(1000f, p.runner.transform.position.y);
        Assert.Equal(p.deathSound, p.runnerAudio.oneShots.Last());
        GameObject oldRunner = p.runner;
        // After 2.02 seconds the scene has reloaded: the old runner is destroyed and Score is back
        // to 0.
        Host.Run(2.02f);
        Assert.True(oldRunner == null);
        Assert.Equal(0, gm.Score);
        Assert.False(gm.assist);

        // Starting at 18, the next miss makes 19 and leaves assist off, and the one after that,
        // the twentieth, turns it on.
        gm.hereMissCount = 18;
        StartRun();
        Host.Collide(p.runner, p.death);
        Host.Run(2.02f);
        Assert.False(gm.assist);
        StartRun();
        Host.Collide(p.runner, p.death);
        Assert.True(gm.assist);
        // The reload and a further 3 seconds exceed the 2.6-second countdown, yet the run does not
        // start. The ready text stays empty and one Assist object is present.
        Host.Run(2.1f);
        Host.Run(3f);
        Assert.Equal("", readyText.text);
        Assert.False(gm.Start);
        Assert.Single(Host.Objects("Assist(Clone)"));

        gm.assist = false;
        // Stage 4 is marked cleared, so even 31 misses there leave assist off.
        gm.clearStgae[4] = true;
        gm.hereMissCount = 30;
        Load(4);
        StartRun();
        Host.Collide(p.runner, p.death);
        Assert.False(gm.assist);
    }

    [Fact]
    public void NoMissBeforeTheRunStartsOrAfterTheGoal()
    {
        // Before the countdown ends, a death collision still raises missCount but not
        // hereMissCount, and the miss panel stays hidden.
        Load(3);
        Host.Collide(p.runner, p.death);
        Assert.Equal((1, 0), (gm.missCount, gm.hereMissCount));
        Assert.False(p.miss.activeSelf);

        Load(3);
        StartRun();
        // After the goal, a death collision neither sets Death nor counts a miss.
        Host.Collide(p.runner, p.goalLine);
        Host.Collide(p.runner, p.death);
        Assert.False(gm.Death);
        Assert.Equal(1, gm.missCount);
    }

    [Fact]
    public void TheLeftButtonPressesThePauseButtonOfTheInputType()
    {
        Load(0);
        StartRun();
        OptionTitle pause = null, resume = null;
        // Button ids 37 and 38 give the pause and resume actions wired to the keyboard and
        // controller pause buttons.
        Host.Build(() => { pause = Button(37); resume = Button(38); });
        p.pauseKeyboard.onClick.AddListener(pause.OnClick);
        p.pauseController.onClick.AddListener(resume.OnClick);
        Assert.True(p.bgmAudio.isPlaying);

        // On keyboard input, Left clicks pauseKeyboard. Time stops, select opens, the music stops,
        // and Time.time does not advance during a simulated second.
        Host.Press("Left");
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(select.activeSelf);
        Assert.False(p.bgmAudio.isPlaying);
        float paused = Time.time;
        Host.Run(1f);
        Assert.Equal(paused, Time.time);

        // With a controller connected, Left clicks pauseController instead, which resumes play and
        // music.
        Host.Joysticks("Pad");
        Host.Press("Left");
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(p.bgmAudio.isPlaying);

        // With assist on and back on keyboard input, Left does not pause.
        gm.assist = true;
        Host.Joysticks("");
        Host.Press("Left");
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheScreenFollowsTheRun()
    {
        Load(6);
        Assert.Equal(sky2, RenderSettings.skybox);
        Assert.False(loop.isPlaying);
        StartRun();
        Host.Frame();
        Assert.True(loop.isPlaying);
        // The camera follows 4 units ahead of the runner on x, and the particle follows 13 units
        // behind.
        Assert.Equal(p.runner.transform.position.x + 4, p.came.transform.position.x);
        Assert.Equal(p.runner.transform.position.x - 13, particle.transform.position.x);

        gm.Score = 120;
        gm.nowMedal = 2;
        gm.level = 3;
        Host.Frame();
        // A score change shows the new number and starts the text at half scale; after 10 frames
        // it is back to full size.
        Assert.Equal(("120", 0.5f), (scoreText.text, scoreText.transform.localScale.x));
        // With nowMedal 2, the first two medals show super and the third shows star. Only the
        // newest medal, medals[1], plays its animation.
        Assert.Equal(new[] { "super", "super", "star" }, medals.Select(m => m.sprite.name));
        Assert.True(medals[1].GetComponent<Animator>().GetBool("play"));
        Assert.False(medals[0].GetComponent<Animator>().GetBool("play"));
        Assert.Equal("3", levelText.text);
        // A level change spawns one Up effect, and no more spawn in later frames at the same
        // level.
        Assert.Single(Host.Objects("Up(Clone)"));
        Host.Frames(10);
        Assert.Equal(1f, scoreText.transform.localScale.x);
        Assert.Single(Host.Objects("Up(Clone)"));

        Vector3 before = p.came.transform.position;
        Host.Collide(p.runner, p.goalLine);
        // After the goal the camera moves back about 12 units on x and 6 on z over 4 seconds,
        // within 0.2.
        Host.Run(4f);
        Assert.Equal(before.x - 12f, p.came.transform.position.x, 0.2f);
        Assert.Equal(before.z - 6f, p.came.transform.position.z, 0.2f);
    }

    [Fact]
    public void TheTutorialOpensControlOnlyInItsStepsAndEndsWithTheGoal()
    {
        Load(0);
        StartRun();
        string first = tutorialText.text;
        // Control starts locked in the tutorial and opens only in certain windows. The loop
        // samples once per second from 0.3 seconds after the start.
        Assert.False(gm.canOparation);
        Host.Run(0.3f);
        var open = new System.Collections.Generic.List<int>();
        for (int second = 1; second <= 107; second++)
        {
            Host.Run(1f);
            if (gm.canOparation) open.Add(second);
        }
        Assert.NotEqual(first, tutorialText.text);
        // Control is open for seconds 17–24, 35–41 and 54–61. The goal arrives in the second after
        // second 107 and marks stage 0 cleared.
        Assert.Equal(Enumerable.Range(17, 8).Concat(Enumerable.Range(35, 7)).Concat(Enumerable.Range(54, 8)), open);
        Assert.False(gm.GOAL);
        Host.Run(1f);
        Assert.True(gm.GOAL);
        Assert.True(gm.clearStgae[0]);

        // gm outlives scene loads, so these flags are cleared first. The asserts then show that
        // stage 3 itself hides the tutorial text and turns control on.
        gm.canOparation = gm.GOAL = gm.Start = false;
        Load(3);
        Assert.False(tutorialText.gameObject.activeSelf);
        Assert.True(gm.canOparation);
    }
}

public class PromptTests : GameTest
{
    [Fact]
    public void TheConnectedControllerPicksThePrompt()
    {
        GameObject keyboard = null, controller = null;
        Host.Build(() =>
        {
            keyboard = new GameObject("KeyboardPrompt");
            controller = new GameObject("ControllerPrompt");
            Make<PlatformUI>().Set("keyboardUI", keyboard).Set("controllerUI", controller);
        });
        Assert.True(keyboard.activeSelf);
        Assert.False(controller.activeSelf);

        Host.Joysticks("Pad");
        Host.Frame();
        Assert.Equal(GManager.InputType.Controller, gm.inputType);
        Assert.Equal((false, true), (keyboard.activeSelf, controller.activeSelf));
        Host.Joysticks();
        Host.Frame();
        Assert.Equal(GManager.InputType.Controller, gm.inputType);
        Host.Joysticks("");
        Host.Frame();
        Assert.Equal((true, false), (keyboard.activeSelf, controller.activeSelf));
    }

    [Fact]
    public void AButtonSelectsItselfWhenEnabledIfItHasAFirstButton()
    {
        UnityEngine.UI.Button own = null, other = null, unset = null;
        Host.Build(() =>
        {
            Make<UnityEngine.EventSystems.EventSystem>();
            other = Make<UnityEngine.UI.Button>("Other");
            own = Make<UnityEngine.UI.Button>("Own");
            own.gameObject.AddComponent<button>().Set("FirstSelectButton", other);
            unset = Make<UnityEngine.UI.Button>("Unset");
            unset.gameObject.AddComponent<button>();
        });
        Assert.Same(own.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
    }
}
