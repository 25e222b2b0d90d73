/*
 * Covers the stage-select hub and the closet: walking, totals, starting a stage, moves within the
 * hub, warp cards, closed stages and skin choice. The constructor only registers the StageSelect
 * builder. That builder makes a play scene plus the hub UI and stores the parts in fields, which
 * stay unset until Enter loads the scene and waits two frames. Entries adds StageUI triggers at x
 * 5, each with a name, a stage number and a Scene flag. Tests drive them with OnTriggerStay or
 * OnTriggerExit from the runner and then press Jump.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class HubTests : GameTest
{
    private Play p;
    private StageNumUI hub;
    private TextMeshProUGUI stageName, totalScore, totalMedal, needText;
    private Image rank;
    private GameObject panel, special;
    private GameObject[] areas;
    private WarpUI warp;
    private Button warpButton;
    /// <summary>
    /// The two clips tell an accepted choice from a refused one in the hub's oneShots.
    /// </summary>
    private readonly AudioClip go = Clip("go"), refuse = Clip("refuse");

    public HubTests()
    {
        Host.RegisterScene("StageSelect", () =>
        {
            p = BuildPlay();
            Make<EventSystem>();
            panel = new GameObject("ステージUI");
            special = new GameObject("特殊1");
            new GameObject("シーン切り替えの時いらないオブジェクトたち");
            // Area1 to Area4 are read by Music, where activeSelf shows which hub area is current.
            areas = Enumerable.Range(1, 4).Select(i => new GameObject("Area" + i)).ToArray();
            needText = Text("Need");
            needMedal need = needText.gameObject.AddComponent<needMedal>().Set("Text", needText);
            (stageName, totalScore, totalMedal, rank) = (Text("Name"), Text("Total"), Text("Medals"), Make<Image>("Rank"));
            hub = Make<StageNumUI>("StageNameUI").Set("cardNameText", stageName).Set("totalScore", totalScore).Set("totalMedal", totalMedal)
                .Set("totalCoin", Text("Coins")).Set("image", rank).Set("med", need).Set("sound1", go).Set("sound2", refuse);
            hub.gameObject.AddComponent<AudioSource>();
            warpButton = Make<Button>("Button (2)");
            warp = warpButton.gameObject.AddComponent<WarpUI>().Set("SNUI", hub).Set("image", Make<Image>("Card"))
                .Set("cardNameText", Text("Place")).Set("LocationText", Enumerable.Range(0, 7).Select(i => "place " + i).ToArray())
                .Set("sprite", Enumerable.Range(0, 7).Select(i => new Sprite { name = "card " + i }).ToArray());
            Make<WorldCamera>("WorldCamera");
        });
    }

    /// <summary>Stage triggers, made together as the scene holds them.</summary>
    private StageUI[] Entries(params (string name, int stage, bool move)[] entries)
    {
        StageUI[] made = null;
        Host.Build(() => made = entries.Select(e => Box<StageUI>(e.name, "Untagged", new Vector3(5, 0, 0), Vector3.one).Set("StageName", e.name).Set("GoStage", e.stage).Set("Scene", e.move)).ToArray());
        Host.Frame();
        return made;
    }

    private void Enter()
    {
        Host.LoadScene("StageSelect");
        Host.Frames(2);
    }

    [Fact]
    public void TheHubWalksShowsTotalsAndStartsAStage()
    {
        gm.TotalScore = 300000;
        gm.medalNumber[1] = 3;
        gm.medalNumber[2] = 2;
        Enter();
        // In the hub the runner's ThirdPersonUserControl is replaced by WThirdPersonUserControl
        // and SelectScene is set.
        Assert.Null(p.runner.GetComponent<ThirdPersonUserControl>());
        Assert.NotNull(p.runner.GetComponent<WThirdPersonUserControl>());
        Assert.True(gm.SelectScene);
        // Medals 3 + 2 = 5 show as × 5 / 63 and in the need text as 5 / 54. With a total score of
        // 300000 the rank image turns (255, 134, 11).
        Assert.Equal(("× 300000", "× 5 / 63", "5 / 54"), (totalScore.text, totalMedal.text, needText.text));
        Assert.Equal((Color)new Color32(255, 134, 11, 255), rank.color);

        // The stick turns the runner: left gives yaw 270, right 90 and no input 180. The RunEffect
        // child is active while it moves.
        Host.Axis("Horizontal", -1);
        Host.Frame();
        Assert.Equal(270f, p.runner.transform.eulerAngles.y, 2);
        Assert.True(p.runner.transform.GetChild(0).gameObject.activeSelf);
        Host.Axis("Horizontal", 1);
        Host.Frame();
        Assert.Equal(90f, p.runner.transform.eulerAngles.y, 2);
        Host.Axis("Horizontal", 0);
        Host.Frame();
        Assert.Equal(180f, p.runner.transform.eulerAngles.y, 2);
        Transform cam = GameObject.Find("WorldCamera").transform;
        // WorldCamera follows the runner at an offset of (0, 7, -13.4).
        Assert.Equal(p.runner.transform.position + new Vector3(0, 7, -13.4f), cam.position);

        StageUI entry = Entries(("1 - 3", 3, false))[0];
        gm.Score = 80;
        // Standing in an entry with Scene false shows its name on the stage panel and leaves the
        // special panel off. Jump then starts stage 3: the score resets to 0, control is turned
        // off, the go clip plays and StageX is active within 1.1 s.
        Host.Trigger(entry.gameObject, p.runner, "OnTriggerStay");
        Assert.Equal(("1 - 3", true, false), (stageName.text, panel.activeSelf, special.activeSelf));
        Host.Press("Jump");
        Host.Frame();
        Assert.Equal((3, 0, false), (gm.Stage, gm.Score, gm.canOparation));
        Assert.Equal(go, hub.GetComponent<AudioSource>().oneShots.Single());
        Host.Run(1.1f);
        Assert.Equal("StageX", SceneManager.GetActiveScene().name);
    }

    private bool[] Music() { return areas.Select(a => a.activeSelf).ToArray(); }

    [Fact]
    public void HubEntriesMoveWithinTheHubOrBackToTheTitle()
    {
        Enter();
        Assert.Equal(new[] { true, false, false, false }, Music());
        // The gate (GoStage 8) shows the special panel, and with only default medals Jump plays
        // the refuse clip. Setting 3 medals on stages 1 to 18, 54 in all, lets it through.
        StageUI[] entries = Entries(("gate", 8, true), ("area 2", 2, true), ("title", 1, true));
        StageUI gate = entries[0];
        Host.Trigger(gate.gameObject, p.runner, "OnTriggerStay");
        Assert.True(special.activeSelf);
        Host.Press("Jump");
        Host.Run(0.3f);
        Assert.Equal(refuse, hub.GetComponent<AudioSource>().oneShots.Last());
        for (int i = 1; i <= 18; i++) gm.medalNumber[i] = 3;
        Host.Press("Jump");
        Host.Run(0.24f);
        // The move waits: at 0.24 s the runner is still at x 0, and at 0.28 s it is at (-60, 1.6,
        // -1.3) with every area object off.
        Assert.Equal(0f, p.runner.transform.position.x);
        Host.Run(0.04f);
        Assert.Equal(new Vector3(-60f, 1.6f, -1.3f), p.runner.transform.position);
        Assert.DoesNotContain(true, Music());

        // Leaving the gate hides the panel. Jump after leaving an entry moves nothing, while
        // standing in area 2 and pressing Jump moves the runner to (230, 1.6, -1.3). That turns on
        // only Area2 and keeps the StageSelect scene.
        Host.Trigger(gate.gameObject, p.runner, "OnTriggerExit");
        Assert.False(panel.activeSelf);
        Host.Trigger(entries[1].gameObject, p.runner, "OnTriggerStay");
        Assert.False(special.activeSelf);
        Host.Trigger(entries[1].gameObject, p.runner, "OnTriggerExit");
        Host.Press("Jump");
        Host.Run(0.3f);
        Assert.Equal(new Vector3(-60f, 1.6f, -1.3f), p.runner.transform.position);
        Host.Trigger(entries[1].gameObject, p.runner, "OnTriggerStay");
        Host.Press("Jump");
        Host.Run(0.3f);
        Assert.Equal(new Vector3(230f, 1.6f, -1.3f), p.runner.transform.position);
        Assert.Equal(new[] { false, true, false, false }, Music());
        Assert.Equal("StageSelect", SceneManager.GetActiveScene().name);

        // An entry with GoStage 1 and Scene set returns to TitleMenu within 0.6 s.
        Host.Trigger(entries[2].gameObject, p.runner, "OnTriggerStay");
        Host.Press("Jump");
        Host.Run(0.6f);
        Assert.Equal("TitleMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WarpCardsCycleByStickAndArrowsAndWarpOnClick()
    {
        Enter();
        // Holding left before the warp button is selected leaves the card at place 0.
        Host.Axis("Horizontal", -1);
        Host.Frames(3);
        Assert.Equal("place 0", GameObject.Find("Place").GetComponent<TextMeshProUGUI>().text);
        warpButton.Select();
        Host.Frames(3);
        // The stick is released for a frame before the next left push, after which the card shows
        // place 5 with card 5.
        Host.Axis("Horizontal", 0);
        Host.Frame();
        Host.Axis("Horizontal", -1);
        Host.Frame();
        Assert.Equal(("place 5", "card 5"), (GameObject.Find("Place").GetComponent<TextMeshProUGUI>().text, GameObject.Find("Card").GetComponent<Image>().sprite.name));
        // Two selectNumChange(true) calls from place 5 bring the card back to place 0.
        warp.selectNumChange(true);
        warp.selectNumChange(true);
        Host.Frame();
        Assert.Equal("place 0", GameObject.Find("Place").GetComponent<TextMeshProUGUI>().text);
        // OnClick on place 0 moves the runner to (-22.26, 1.81, -0.39) and makes Area1 current.
        warp.OnClick();
        Assert.Equal(new Vector3(-22.26f, 1.81f, -0.39f), p.runner.transform.position);
        Assert.Equal(new[] { true, false, false, false }, Music());
    }

    [Fact]
    public void AStageWhoseEarlierStageIsNotClearedIsClosed()
    {
        var closedLook = new Material();
        // Stage 3 opens because stage 2 is cleared. Stage 4 stays closed because stage 3 is not:
        // its collider is off and its child mesh gets mat.
        gm.clearStgae[2] = true;
        ClosedStage open = null, closed = null;
        Host.Build(() =>
        {
            foreach (int stage in new[] { 3, 4 })
            {
                ClosedStage door = Make<CapsuleCollider>("Door" + stage).gameObject.AddComponent<ClosedStage>().Set("StageNum", stage).Set("mat", closedLook);
                Child(door.gameObject, "Mesh").AddComponent<MeshRenderer>();
                if (stage == 3) open = door; else closed = door;
            }
        });
        Host.Frame();
        Assert.True(open.GetComponent<CapsuleCollider>().enabled);
        Assert.NotSame(closedLook, open.GetComponentInChildren<MeshRenderer>().material);
        Assert.False(closed.GetComponent<CapsuleCollider>().enabled);
        Assert.Same(closedLook, closed.GetComponentInChildren<MeshRenderer>().material);
    }
}

public class ClosetTests : GameTest
{
    [Fact]
    public void TheClosetBrowsesConfirmsAndRestoresSkins()
    {
        GameObject[] skins = Enumerable.Range(0, 4).Select(i => Host.Prefab("Skin" + i)).ToArray();
        TextMeshProUGUI name = null, label = null;
        SkinPreview preview = null;
        gm.skin = 1;
        Host.Build(() =>
        {
            (name, label) = (Text("SkinName"), Text("Equip"));
            preview = Make<SkinPreview>().Set("skinName", name).Set("skinExp", Text("SkinText")).Set("Equ", label).Set("Skin", skins)
                .Set("Name", new[] { "a", "b", "c", "d" }).Set("Exp", new[] { "A", "B", "C", "D" });
        });
        Host.Frame();
        // The preview holds the clone of the skin at gm.skin, its name and the equipped label.
        Assert.Equal(("Skin1(Clone)", "b", "装備済み"), (preview.transform.GetChild(0).name, name.text, label.text));

        // RightArrow moves to skin 2 and replaces the model, leaving a single child. The label
        // shows the unequipped text until koushin confirms the choice.
        Host.PressKey(KeyCode.RightArrow);
        Host.Frames(2);
        Assert.Equal((2, "c", "装備"), (gm.skin, name.text, label.text));
        Assert.Equal(new[] { "Skin2(Clone)" }, preview.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        preview.koushin();
        Host.Frame();
        Assert.Equal("装備済み", label.text);
        // Three Fire1 presses from skin 2 end on 3, the last of four skins. modosu then returns to
        // 2, the skin confirmed by koushin.
        for (int i = 0; i < 3; i++) { Host.Press("Fire1"); Host.Frame(); }
        Assert.Equal(3, gm.skin);
        preview.modosu();
        Assert.Equal(2, gm.skin);
        // Four forward presses from skin 2 end on skin 0.
        for (int i = 0; i < 4; i++) { Host.Press("forward"); Host.Frame(); }
        Assert.Equal(0, gm.skin);

        SkinManager worn = null, toggled = null;
        gm.skin = 2;
        Host.Build(() =>
        {
            // A SkinManager wears the clone for gm.skin, here 2. With Debug set it wears Skin0
            // instead.
            worn = Make<SkinManager>().Set("Skin", skins);
            toggled = Make<SkinManager>().Set("Skin", skins).Set("Debug", true);
        });
        Assert.Equal("Skin2(Clone)", worn.transform.GetChild(0).name);
        Assert.Equal("Skin0(Clone)", toggled.transform.GetChild(0).name);
    }
}
