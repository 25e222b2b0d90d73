/*
 * Gives every test class a fresh run with its own progress file, plus builders for the objects a
 * scene holds. The constructor points PLAYERPREFS_PATH at a unique temp file, clears RankingServer
 * and calls NewRun. Tests call NewRun again to restart while keeping that file. Builders such as
 * Make, Box, Button and BuildPlay are called inside Host.Build, and tests then step frames through
 * Host. The path is a process-wide environment variable and Host, RankingServer and
 * GManager.instance are static, so parallel test runs are turned off for the assembly.
 */
using System;
using System.IO;
using RankingService;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the stand-in engine with its own saved-progress file, and
/// builds the objects a scene of the game holds.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new Guid per test object keeps progress files apart. Dispose deletes this one when the
    /// test ends.
    /// </summary>
    protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    protected GManager gm;

    protected GameTest()
    {
        // Set before the first run starts, so all PlayerPrefs reads and writes in this test go to
        // this file.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        RankingServer.Clear();
        NewRun();
    }

    /// <summary>A new run of the program: nothing kept but the saved-progress file and the server.</summary>
    protected void NewRun()
    {
        Host.Reset();
        // Frame-based expectations in the tests rely on this step. For example, one frame of the
        // jetpack camera change is checked as 70 - 20 * 0.02.
        Host.FrameTime = 0.02f;
        // Rebuilt after every Reset, so gm always refers to the current run's manager.
        Host.Build(() => gm = new GameObject("GManager").AddComponent<GManager>());
    }

    public void Dispose() { File.Delete(prefsPath); }

    /// <summary>
    /// The object takes the component type's name unless one is given, which lets tests and scripts
    /// find it by name.
    /// </summary>
    protected static T Make<T>(string name = null) where T : Component { return new GameObject(name ?? typeof(T).Name).AddComponent<T>(); }

    protected static TextMeshProUGUI Text(string name = "Text") { return Make<TextMeshProUGUI>(name); }

    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Makes a tagged, sized and placed BoxCollider object. For T other than BoxCollider, T is
    /// added beside the collider and returned instead, so gimmicks get their collider in the same
    /// call.
    /// </summary>
    protected static T Box<T>(string name, string tag, Vector3 position, Vector3 size) where T : Component
    {
        var box = Make<BoxCollider>(name);
        box.tag = tag;
        box.size = size;
        box.transform.position = position;
        return typeof(T) == typeof(BoxCollider) ? (T)(Component)box : box.gameObject.AddComponent<T>();
    }

    protected static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    protected GameObject options, logo, title, select;

    private void Panels()
    {
        // Made once per test and shared, so every Button points at the same four panel objects and
        // MenuTests can read their activeSelf.
        if (options != null) return;
        options = new GameObject("Options");
        logo = new GameObject("Logo");
        title = new GameObject("Title");
        select = new GameObject("Select");
    }

    /// <summary>A menu button as the scene holds it: its Button calls OptionTitle.OnClick.</summary>
    protected OptionTitle Button(int whatButton, Type control = null)
    {
        OptionTitle option = null;
        Host.Build(() =>
        {
            Panels();
            var go = new GameObject("Button " + whatButton);
            // The optional control (a Slider or TMP_Dropdown) goes on the same object and holds
            // the value the button applies when clicked.
            if (control != null) go.AddComponent(control);
            option = go.AddComponent<OptionTitle>().Set("whatButton", whatButton)
                .Set("OptionUI", options).Set("Rogo", logo).Set("TitleUI", title).Set("SelectUI", select);
            // With this listener, Click goes through Button.onClick just as a press in the scene
            // would.
            go.AddComponent<Button>().onClick.AddListener(option.OnClick);
        });
        return option;
    }

    protected static void Click(OptionTitle option) { option.GetComponent<Button>().onClick.Invoke(); }

    /// <summary>What every play scene holds that the runner and its helpers look up.</summary>
    protected class Play
    {
        public ThirdPersonUserControl control;
        public ThirdPersonCharacter character;
        public GameObject runner, miss, goal, buttons, pause, floor, death, goalLine, assist;
        public Came came;
        public BGMManager bgm;
        public AudioSource runnerAudio, bgmAudio;
        public Button pauseKeyboard, pauseController;
        /// <summary>
        /// Each Play gets its own named clips, so tests can compare AudioSource.oneShots by name or
        /// by reference.
        /// </summary>
        public readonly AudioClip jump1 = Clip("jump1"), jump2 = Clip("jump2"), jump3 = Clip("jump3"), ready = Clip("ready"), deathSound = Clip("death"), goalSound = Clip("goal"), music = Clip("music");
    }

    /// <summary>
    /// The runner stands at the origin on a floor box, with the camera, music and UI objects its
    /// scripts find by name.
    /// </summary>
    protected static Play BuildPlay()
    {
        var p = new Play();
        p.miss = new GameObject("MISS");
        p.goal = new GameObject("goal");
        p.buttons = new GameObject("ボタン類");
        p.pause = new GameObject("ポーズUI");
        p.came = Make<Came>("Camera");
        p.came.gameObject.AddComponent<Camera>();
        p.came.tag = "MainCamera";
        p.bgmAudio = Make<AudioSource>("BGM Manager");
        p.bgm = p.bgmAudio.gameObject.AddComponent<BGMManager>().Set("BGM", p.music);
        p.pauseKeyboard = Make<Button>("PauseKeyboardUI");
        p.pauseController = Make<Button>("PauseControllerUI");
        // The floor's top is at y 0 under the runner at the origin and runs 2000 units along x.
        // The hole and goal boxes sit at y -10, out of the way.
        p.floor = Box<BoxCollider>("Floor", "Untagged", new Vector3(0, -0.5f, 0), new Vector3(2000, 1, 20)).gameObject;
        p.death = Box<BoxCollider>("Hole", "death", new Vector3(0, -10, 0), Vector3.one).gameObject;
        p.goalLine = Box<BoxCollider>("Goal", "GOAL", new Vector3(-50, -10, 0), Vector3.one).gameObject;
        p.assist = Host.Prefab("Assist");
        var manager = new GameObject("_Character Manager");
        // The runner is a child of _Character Manager and tagged Player. The gimmicks tested react
        // to it and not to the untagged floor.
        p.runner = Child(manager, "runchan");
        p.runner.tag = "Player";
        p.runnerAudio = p.runner.AddComponent<AudioSource>();
        p.character = p.runner.AddComponent<ThirdPersonCharacter>().Set("runEffect", Child(p.runner, "RunEffect")).Set("sound", Clip("boost"));
        // The CapsuleCollider read here comes with ThirdPersonCharacter. Its height is set to 1.6.
        p.character.GetComponent<CapsuleCollider>().height = 1.6f;
        p.control = p.runner.AddComponent<ThirdPersonUserControl>()
            .Set("Jump_1", p.jump1).Set("Jump_2", p.jump2).Set("Jump_3", p.jump3).Set("Ready", p.ready).Set("start", Clip("start"))
            .Set("death", p.deathSound).Set("goalSound", p.goalSound).Set("effect", Host.Prefab("MissEffect")).Set("assistObj", p.assist);
        return p;
    }
}
