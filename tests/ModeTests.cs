/*
 * Checks the endless, jetpack, fever and item modes on a built play scene. Mode sets gm.Stage,
 * builds the play scene and the mode component, and gives all twenty object slots the same Segment
 * prefab. Laid can then report placed segments by their x positions. Tests let the 2.6 s start
 * pass and check segment placement, score, speed, camera and music frame by frame at 0.02 s.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class ModeTests : GameTest
{
    private Play p;
    /// <summary>
    /// Every slot uses this one prefab, so laid segments are told apart only by position.
    /// </summary>
    private readonly GameObject segment = Host.Prefab("Segment");

    private T Mode<T>(int stage, string manager) where T : MonoBehaviour
    {
        gm.Stage = stage;
        T mode = null;
        Host.Build(() =>
        {
            p = BuildPlay();
            mode = Make<T>(manager);
            for (int i = 1; i <= 20; i++) mode.Set("objects" + i, segment);
        });
        return mode;
    }

    private static float[] Laid() { return Host.Objects("Segment(Clone)").Select(s => s.transform.position.x).ToArray(); }

    private Rigidbody Body { get { return p.runner.GetComponent<Rigidbody>(); } }

    [Fact]
    public void EndlessLaysSegmentsAndRaisesScoreLevelPitchAndView()
    {
        Mode<runGame>(999, "EndlessManager");
        Host.Frame();
        // Before the start, ten segments lie every 24 units toward -x, from -24 to -240.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => -24f * i), Laid());
        Host.Run(2.6f);
        Assert.True(gm.Start);
        Host.Frame();
        // Once gm.Start is set, the next frame adds a segment at -264. Two seconds later another
        // lies at -288 and the score has risen by 400.
        Assert.Equal(-264f, Laid().Min());
        int score = gm.Score;
        Host.Run(2f);
        Assert.Equal(-288f, Laid().Min());
        Assert.Equal(score + 400, gm.Score);

        // Scores of 24996 and 34996 give levels 2 and 4. At level 2, one frame later, the music
        // pitch is 1.03 and the field of view 50.8.
        gm.Score = 24996;
        Host.Frame();
        Assert.Equal(2, gm.level);
        Host.Frame();
        Assert.Equal(1.03f, p.bgmAudio.pitch, 4);
        Assert.Equal(50.8f, p.came.GetComponent<Camera>().fieldOfView, 4);
        gm.Score = 34996;
        Host.Frame();
        Assert.Equal(4, gm.level);
    }

    [Fact]
    public void EndlessCheatKeysSetTheDashAndRefillJumps()
    {
        Mode<runGame>(999, "EndlessManager");
        // The floor is off so the runner stays in the air.
        p.floor.SetActive(false);
        Host.Frame();
        Host.HoldKey(KeyCode.DownArrow);
        Host.Frame();
        // Without cheat, Down leaves jumpTimes at 0. With cheat, Down sets velocity (-20, 10) and
        // 10 jumps, Up sets (-40, 0, 0) and V sets (40, 0, 0).
        Assert.Equal(0f, gm.jumpTimes);
        gm.cheat = true;
        Host.Frame();
        Assert.Equal((-20f, 10f, 10f), (Body.velocity.x, Body.velocity.y, gm.jumpTimes));
        Host.HoldKey(KeyCode.DownArrow, false);
        Host.HoldKey(KeyCode.UpArrow);
        Host.Frame();
        Assert.Equal(new Vector3(-40, 0, 0), Body.velocity);
        Host.HoldKey(KeyCode.UpArrow, false);
        Host.PressKey(KeyCode.V);
        Host.Frame();
        Assert.Equal(new Vector3(40, 0, 0), Body.velocity);
    }

    [Fact]
    public void TurtlesAreRemovedInEndlessBelow4000Points()
    {
        gm.Stage = 999;
        // A turtle made while the endless score is 3999 is removed, and one made at 4000 stays.
        gm.Score = 3999;
        slime early = null, late = null;
        Host.Build(() => { p = BuildPlay(); early = Make<slime>().Set("turtle", true); });
        Host.Frame();
        gm.Score = 4000;
        Host.Build(() => late = Make<slime>().Set("turtle", true));
        Host.Frame();
        Assert.True(early == null);
        Assert.True(late != null);
    }

    private (JetPackGame game, Slider gauge, GameObject neck) JetPack()
    {
        Slider gauge = null;
        GameObject neck = null;
        JetPackGame game = Mode<JetPackGame>(9999, "JetPackManager");
        Host.Build(() =>
        {
            game.Set("JetPack", Host.Prefab("JetPack"));
            // The jetpack clone is expected under this child of the runner.
            neck = Child(p.runner, "mixamorig:Neck");
            gauge = Make<Slider>("Gauge");
            gauge.gameObject.AddComponent<JetPackTimes>().Set("slider", gauge);
        });
        return (game, gauge, neck);
    }

    [Fact]
    public void JetpackRunsWithItsGaugeAirJumpsAndBoost()
    {
        var (game, gauge, neck) = JetPack();
        Host.Frame();
        Assert.Same(neck.transform, Host.Objects("JetPack(Clone)").Single().transform.parent);
        // The jetpack starts with 12 jumps and a full gauge of 1.
        Assert.Equal((12f, 1f), (gm.jumpTimes, gauge.value));
        Host.Run(2.6f);
        int score = gm.Score;
        Host.Frame();
        // After the start the score rises 2 per frame, and segments lie 72 apart at -24, -96 and
        // -168.
        Assert.Equal(score + 2, gm.Score);
        Host.Run(2.1f);
        Assert.Equal(new[] { -24f, -96f, -168f }, Laid());

        p.floor.SetActive(false);
        Host.Frame();
        // An air jump costs 1.5 (12 to 10.5) and sets velocity (-20, 10). Forward then boosts to
        // (-40, 6, 0) with the boost clip, and the gauge reads jumpTimes / 12.
        Host.Press("Jump");
        Host.Frame();
        Assert.Equal((-20f, 10f), (Body.velocity.x, Body.velocity.y));
        Assert.Equal(10.5f, gm.jumpTimes, 1);
        Host.Press("forward");
        Host.Frame();
        Assert.Equal(new Vector3(-40, 6, 0), Body.velocity);
        Assert.Equal("boost", p.runnerAudio.oneShots.Last().name);
        Assert.Equal(gm.jumpTimes / 12f, gauge.value, 3);
        Host.Frame();
        // The boost changes the view: one frame later the field of view is 70 - 20 * 0.02 = 69.6,
        // and after a second it is 65.
        Assert.Equal(70f - 20f * 0.02f, p.came.GetComponent<Camera>().fieldOfView, 3);
        Host.Run(1f);
        Assert.Equal(65f, p.came.GetComponent<Camera>().fieldOfView);

        // With only 1.5 jumps left, Jump with Up still spends some and keeps the -40 dash.
        gm.jumpTimes = 1.5f;
        Host.Press("Jump");
        Host.PressKey(KeyCode.UpArrow);
        Host.Frame();
        Assert.True(gm.jumpTimes < 1.5f);
        Assert.Equal(-40f, Body.velocity.x);

        p.floor.SetActive(true);
        Host.Run(1f);
        // One second back on the floor is expected to give 1.5 + 4 - 0.02 * 0.6, about 5.49,
        // checked to one place. Refill stops at 12.
        Assert.Equal(1.5f + 4f - 0.02f * 0.6f, gm.jumpTimes, 1);
        gm.jumpTimes = 11.99f;
        Host.Run(0.1f);
        Assert.Equal(12f, gm.jumpTimes);
    }

    private (Fever fever, Slider gauge, Vignette vignette, AudioSource music) Fever()
    {
        Slider gauge = null;
        Vignette vignette = null;
        AudioSource music = null;
        Fever fever = null;
        Host.Build(() =>
        {
            fever = Mode<Fever>(99999, "EndlessManager");
            var profile = new PostProcessProfile();
            vignette = profile.AddSettings<Vignette>();
            PostProcessVolume volume = Make<PostProcessVolume>();
            volume.profile = profile;
            fever.gameObject.AddComponent<Animation>();
            music = fever.gameObject.AddComponent<AudioSource>();
            fever.gameObject.AddComponent<PostProcessController>().Set("PPV", volume);
            fever.Set("feverBGM", Clip("fever")).Set("fever", Host.Prefab("FeverUI")).Set("feverEffect", new GameObject("FeverEffect")).Set("itemMedal", Host.Prefab("ItemMedal"));
            gauge = Make<Slider>("Gauge");
            gauge.gameObject.AddComponent<JetPackTimes>().Set("type", 1).Set("slider", gauge);
            Make<Particle>("Particle");
        });
        return (fever, gauge, vignette, music);
    }

    [Fact]
    public void FeverFillsFromPointsThenBoostsUntilTheGaugeDrains()
    {
        var (fever, gauge, vignette, music) = Fever();
        Host.Frame();
        // Fever still lays ten segments before the start.
        Assert.Equal(10, Laid().Length);
        Host.Run(2.6f);
        Host.Frame();
        // After the start the Particle object sits 25 units from the runner toward -x. One item
        // medal appears at -240 * 5 + 1100 = -100.
        Assert.Equal(p.runner.transform.position.x - 25, GameObject.Find("Particle").transform.position.x);
        Assert.Single(Host.Objects("ItemMedal(Clone)"));
        Assert.Equal(-240f * 5f + 1100f, Host.Objects("ItemMedal(Clone)")[0].transform.position.x);

        float before = fever.feverValue;
        // 4000 points add 80.01 to feverValue and play the Animation, and the gauge shows
        // feverValue / 100.
        gm.Score += 4000;
        Host.Frame();
        Assert.Equal(before + 80.01f, fever.feverValue, 3);
        Assert.True(fever.GetComponent<Animation>().isPlaying);
        Assert.Equal(fever.feverValue / 100f, gauge.value, 3);
        // 1000 more points start fever within two frames. The Animation stops, the fever clip
        // plays, BGM stops, FeverUI is spawned and the vignette goes to 0.45. The score then gains
        // 8 per frame and the runner's Animator speed is 1.85.
        gm.Score += 1000;
        Host.Frames(2);
        Assert.False(fever.GetComponent<Animation>().isPlaying);
        Assert.Equal("fever", music.oneShots.Single().name);
        Assert.False(p.bgmAudio.isPlaying);
        Assert.Single(Host.Objects("FeverUI(Clone)"));
        Assert.Equal(0.45f, vignette.intensity.value);
        int score = gm.Score;
        Host.Frame();
        Assert.Equal(score + 8, gm.Score);
        Assert.Equal(1.85f, p.runner.GetComponent<Animator>().speed, 3);

        // Fever ends between 7.9 and 8.1 s later. Level 0 becomes 1, the vignette clears, BGM
        // plays again and Animator speed returns to 1.
        Host.Run(7.9f);
        Assert.Equal(0, gm.level);
        Host.Run(0.2f);
        Assert.Equal(1, gm.level);
        Assert.Equal(0f, vignette.intensity.value);
        Assert.True(p.bgmAudio.isPlaying);
        Assert.Equal(1f, p.runner.GetComponent<Animator>().speed);
    }

    [Fact]
    public void TheItemRouletteGivesEachItemItsEffect()
    {
        gm.Stage = 3;
        ItemManager items = null;
        GameObject[] sprites = new GameObject[7];
        Host.Build(() =>
        {
            p = BuildPlay();
            items = Make<ItemManager>("ItemManager");
            items.gameObject.AddComponent<Animation>();
            items.gameObject.AddComponent<AudioSource>();
            for (int i = 0; i < 7; i++) sprites[i] = Child(items.gameObject, "Item" + i);
            items.Set("itemSprite", sprites).Set("prefab", new[] { Host.Prefab("Spring"), Host.Prefab("Floor") });
        });
        Host.Frame();
        GameObject medal = null;
        Host.Build(() => medal = Box<ItemMedal>("Medal", "Untagged", Vector3.zero, Vector3.one).gameObject);
        Host.Frame();
        // A medal touching the floor is lifted to y 2.
        Host.Trigger(medal, p.floor);
        Assert.Equal(2f, medal.transform.position.y);

        // The fixed seed makes the rounds repeatable. They stop once all seven items have come up,
        // or after 80 rounds.
        Random.InitState(7);
        var seen = new HashSet<int>();
        for (int round = 0; round < 80 && seen.Count < 7; round++)
        {
            List<AudioClip> sounds = items.GetComponent<AudioSource>().oneShots;
            int played = sounds.Count;
            Host.Build(() => medal = Box<ItemMedal>("Medal", "Untagged", Vector3.zero, Vector3.one).gameObject);
            Host.Frame();
            // The first medal is destroyed and starts the roulette Animation, and a second medal
            // two seconds later plays one clip. Forward stops the roulette, and 2.02 s later the
            // one active sprite gives the item index. A third medal then does not restart the
            // Animation.
            Host.Trigger(medal, p.runner);
            Host.Frame();
            Assert.True(medal == null);
            Assert.True(items.GetComponent<Animation>().isPlaying);
            Host.Run(2f);
            Host.Build(() => medal = Box<ItemMedal>("Medal", "Untagged", Vector3.zero, Vector3.one).gameObject);
            Host.Frame();
            Host.Trigger(medal, p.runner);
            Assert.Equal(played + 1, sounds.Count);
            Host.Press("forward");
            Host.Run(2.02f);
            int item = System.Array.FindIndex(sprites, s => s.activeSelf);
            seen.Add(item);
            Host.Build(() => medal = Box<ItemMedal>("Medal", "Untagged", Vector3.zero, Vector3.one).gameObject);
            Host.Frame();
            Host.Trigger(medal, p.runner);
            Assert.False(items.GetComponent<Animation>().isPlaying);

            int springs = Host.Objects("Spring(Clone)").Length;
            // The floor is turned off only for item 2, whose effect is checked in the air.
            p.floor.SetActive(item != 2);
            Host.Frame();
            Host.Press("forward");
            Host.Frame();
            // Item 0 makes a jump reach 13 upward, and item 1 sets Animator speed 1.7. Item 2
            // keeps x velocity at -20 after 0.22 s. Item 3 places a Floor clone of x scale 2 at y
            // 10, and items 4, 5 and 6 add 1, 31 and 0 Spring clones.
            switch (item)
            {
                case 0:
                    Host.Press("Jump");
                    Host.Frames(2);
                    Assert.Equal(13f, Body.velocity.y);
                    break;
                case 1:
                    Host.Frame();
                    Assert.Equal(1.7f, p.runner.GetComponent<Animator>().speed, 3);
                    break;
                case 2:
                    Host.Run(0.22f);
                    Assert.Equal(-20f, Body.velocity.x);
                    p.floor.SetActive(true);
                    break;
                case 3:
                    GameObject floor = Host.Objects("Floor(Clone)").Last();
                    Assert.Equal((2f, 10f), (floor.transform.localScale.x, floor.transform.position.y));
                    break;
                default:
                    Assert.Equal(springs + new[] { 1, 31, 0 }[item - 4], Host.Objects("Spring(Clone)").Length);
                    break;
            }
            // Only the sprites of items 0 and 1 stay shown during use. After 5.1 s none is shown,
            // and each round has played three clips.
            Assert.Equal(item < 2, sprites[item].activeSelf);
            Host.Run(5.1f);
            Assert.DoesNotContain(sprites, s => s.activeSelf);
            Assert.Equal(played + 3, sounds.Count);
        }
        Assert.Equal(7, seen.Count);
    }
}
