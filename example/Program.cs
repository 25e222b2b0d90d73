// The start: the host's part of the engine for one session of the game. It registers what each
// scene it visits holds (only what the scripts look up by name or have in their serialized
// fields), loads the first scene and runs frames, giving input and contacts as a player and the
// physics would, and prints what the game did at each step.
using System;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Program
{
    private static GameObject runner, hole;

    public static void Main()
    {
        Host.RegisterScene("TitleMenu", BuildTitle);
        Host.RegisterScene("StageX", BuildStageX);
        Host.RegisterScene("Endless", BuildEndless);
        Host.RegisterScene("Result", BuildResult);

        Step("Boot");
        Host.LoadScene("TitleMenu");
        Host.Frame();
        GManager gm = GManager.instance;
        Console.WriteLine($"  saved progress loaded: endless best {gm.EndlessBestScore}, total score {gm.TotalScore}, coins {gm.allCoin}");

        Step("Title: the endless button");
        GameObject.Find("EndlessButton").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => Scene() == "StageX", 5f);
        Host.Frame();
        Console.WriteLine($"  stage {gm.Stage}, scene {Scene()}, card \"{GameObject.Find("Card").GetComponent<TextMeshProUGUI>().text}\"");
        RunUntil(() => Scene() == "Endless", 5f);

        Step("Endless");
        Host.Frame();
        Console.WriteLine($"  segments laid ahead: {Host.Objects("Segment(Clone)").Length}, started: {gm.Start}");
        RunUntil(() => gm.Start, 5f);
        Host.Run(5f);
        Console.WriteLine($"  after 5 s of running: score {gm.Score}, level {gm.level}, segments {Host.Objects("Segment(Clone)").Length}");
        Host.Press("Jump");
        Host.Frames(2);
        Console.WriteLine($"  Jump pressed on the floor: vertical speed {runner.GetComponent<Rigidbody>().velocity.y}, sounds {string.Join(", ", runner.GetComponent<AudioSource>().oneShots)}");
        Host.Trigger(Host.Objects("Coin")[0], runner);
        Console.WriteLine($"  a coin of a segment touched: coins {gm.coin}");
        Host.Run(25f);
        AudioSource music = GameObject.Find("BGM Manager").GetComponent<AudioSource>();
        Console.WriteLine($"  after 30 s: score {gm.Score}, level {gm.level}, music pitch {music.pitch:F3}, segments {Host.Objects("Segment(Clone)").Length}");

        Step("A death contact");
        Host.Collide(runner, hole);
        Console.WriteLine($"  death: {gm.Death}, misses {gm.missCount}");
        RunUntil(() => Scene() == "Result", 5f);
        Host.Frame();

        Step("Result");
        foreach (string field in new[] { "Score", "Grade", "Best" })
        {
            Console.WriteLine($"  {field}: {GameObject.Find(field).GetComponent<TextMeshProUGUI>().text}");
        }
        Console.WriteLine("  ranking, board 0:");
        foreach (RankingNode node in RankingLoader.Instance.GetComponentsInChildren<RankingNode>())
        {
            Console.WriteLine($"    {node.NoText.text}. {node.ScoreText.text}");
        }
        Console.WriteLine($"  progress saved: endless best {PlayerPrefs.GetInt("_HighScoreEND", 0)}");
    }

    private static string Scene() { return SceneManager.GetActiveScene().name; }

    private static void Step(string name) { Console.WriteLine($"== {name} (t = {Time.time:F2} s)"); }

    private static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += Host.FrameTime) Host.Frame();
        Console.WriteLine($"  ... t = {Time.time:F2} s, scene {Scene()}");
    }

    private static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    private static void BuildTitle()
    {
        new GameObject("GManager").AddComponent<GManager>();
        Make<_DataSave>("DataLoad").Set("Load", true);
        Button endless = Make<Button>("EndlessButton");
        OptionTitle option = endless.gameObject.AddComponent<OptionTitle>().Set("whatButton", 35);
        endless.onClick.AddListener(option.OnClick);
    }

    private static void BuildStageX()
    {
        TextMeshProUGUI card = Make<TextMeshProUGUI>("Card");
        card.gameObject.AddComponent<introduction>().Set("cardNameText", card);
        Make<SpriteRenderer>("StageImage").gameObject.AddComponent<StageXimage>().Set("Endless", new Sprite { name = "Endless" });
    }

    private static void BuildEndless()
    {
        GameObject segment = Host.Prefab("Segment");
        BoxCollider coin = new GameObject("Coin") { tag = "coin" }.AddComponent<BoxCollider>();
        coin.gameObject.AddComponent<Coin>();
        coin.transform.parent = segment.transform;
        runGame game = Make<runGame>("EndlessManager");
        for (int i = 1; i <= 20; i++) game.Set("objects" + i, segment);
        Make<AudioSource>("BGM Manager").gameObject.AddComponent<BGMManager>().Set("BGM", new AudioClip { name = "endless music" });
        Came came = Make<Came>("Camera");
        came.gameObject.AddComponent<Camera>();
        came.tag = "MainCamera";
        foreach (string name in new[] { "MISS", "goal", "ボタン類", "ポーズUI" }) new GameObject(name);

        BoxCollider floor = Make<BoxCollider>("Floor");
        floor.transform.position = new Vector3(0f, -0.5f, 0f);
        floor.size = new Vector3(2000f, 1f, 20f);
        hole = Make<BoxCollider>("Hole").gameObject;
        hole.tag = "death";

        GameObject manager = new GameObject("_Character Manager");
        runner = new GameObject("runchan") { tag = "Player" };
        runner.transform.parent = manager.transform;
        GameObject runEffect = new GameObject("RunEffect");
        runEffect.transform.parent = runner.transform;
        runner.AddComponent<AudioSource>();
        runner.AddComponent<ThirdPersonCharacter>().Set("runEffect", runEffect);
        runner.AddComponent<ThirdPersonUserControl>()
            .Set("Jump_1", new AudioClip { name = "jump 1" }).Set("Jump_2", new AudioClip { name = "jump 2" }).Set("Jump_3", new AudioClip { name = "jump 3" })
            .Set("Ready", new AudioClip { name = "ready" }).Set("start", new AudioClip { name = "start" }).Set("death", new AudioClip { name = "death" })
            .Set("effect", Host.Prefab("MissEffect"));
    }

    private static void BuildResult()
    {
        string[] fields = { "Score", "Grade", "Best" };
        int[] items = { 1, 4, 5 };
        for (int i = 0; i < fields.Length; i++)
        {
            TextMeshProUGUI text = Make<TextMeshProUGUI>(fields[i]);
            text.gameObject.AddComponent<Result>().Set("item", items[i]).Set("cardNameText", text);
        }
        Make<_DataSave>("DataSave").Set("Save", true);
    }
}
