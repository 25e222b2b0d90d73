/*
 * Exercises stage gimmicks, enemies, timed effects and camera-facing objects on a play scene built
 * for stage 4. The constructor sets the stage, builds the scene and runs 2.6 s so the start
 * sequence is over before each test. Tests then build gimmicks, fire collisions or triggers
 * between them and the runner or floor through Host, and step time to check timers. Slime builds
 * an enemy at x -3 with a score-popup prefab and a crush clip, then steps a frame so it is set up
 * before use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GimmickTests : GameTest
{
    private Play p;

    public GimmickTests()
    {
        // Set before BuildPlay, so the scene is built for stage 4.
        gm.Stage = 4;
        Host.Build(() => p = BuildPlay());
        Host.Run(2.6f);
    }

    private slime Slime(bool turtle = false, bool forward = false)
    {
        GameObject popup = Host.Prefab("ScoreObj");
        popup.AddComponent<TextMesh>();
        popup.AddComponent<SpawnScore>().Set("DeleteTime", 1);
        slime enemy = null;
        Host.Build(() =>
        {
            enemy = Make<CapsuleCollider>("Slime").gameObject.AddComponent<slime>().Set("turtle", turtle).Set("ScoreObj", popup).Set("Sound_Effect", Clip("crush"));
            enemy.forward = forward;
            enemy.gameObject.AddComponent<Rigidbody>();
            enemy.gameObject.AddComponent<AudioSource>();
            enemy.transform.position = new Vector3(-3, 0, 0);
        });
        Host.Frame();
        return enemy;
    }

    [Fact]
    public void ABoxCrushesASlimeOnce()
    {
        slime enemy = Slime();
        GameObject box = Box<BoxCollider>("Crate", "box", new Vector3(-3, 1, 0), Vector3.one).gameObject;
        Vector3 camera = p.came.transform.position;
        int score = gm.Score;
        Host.Collide(enemy.gameObject, box);
        // One crush adds 600 points and one to killSlime, plays the crush clip and turns off the
        // slime's capsule collider.
        Assert.Equal((score + 600, 1), (gm.Score, gm.killSlime));
        Assert.Equal("crush", enemy.GetComponent<AudioSource>().oneShots[0].name);
        Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
        Host.Frame();
        // The popup appears a frame after the crush and shows the same 600. It sits above y 0.2
        // and its forward points straight away from the camera (dot product 1).
        Transform popup = Host.Objects("ScoreObj(Clone)")[0].transform;
        Assert.Equal("+ 600", popup.GetComponent<TextMesh>().text);
        Assert.True(popup.position.y > 0.2f);
        Vector3 away = (popup.position - p.came.transform.position).normalized;
        Assert.Equal(1f, Vector3.Dot(away, popup.forward), 3);
        // The crush moves the camera. A second later its y and z are back where they started,
        // while x is not checked.
        Assert.NotEqual(camera, p.came.transform.position);

        // A second hit on the same slime adds nothing to killSlime, and within a second the slime
        // is destroyed.
        Host.Collide(enemy.gameObject, box);
        Assert.Equal(1, gm.killSlime);
        Host.Run(1f);
        Assert.True(enemy == null);
        Assert.Equal(camera.y, p.came.transform.position.y);
        Assert.Equal(camera.z, p.came.transform.position.z);
    }

    [Fact]
    public void TurtlesAreNotCrushedAndForwardSlimesWalkBack()
    {
        slime turtle = Slime(turtle: true);
        // A turtle is not crushed by the box.
        Host.Collide(turtle.gameObject, Box<BoxCollider>("Crate", "box", Vector3.zero, Vector3.one).gameObject);
        Assert.Equal(0, gm.killSlime);
        slime walker = Slime(forward: true);
        float z = walker.transform.position.z;
        Host.Run(1f);
        // A forward slime walks toward -z at 2.5 units per second, so one second moves it 2.5.
        Assert.Equal(z - 2.5f, walker.transform.position.z, 2);
    }

    [Fact]
    public void SpringsSwitchTilesPushBlocksAndLightZonesAnswerThePlayer()
    {
        BaneObj spring = null;
        JumpTile red = null, blue = null;
        SuperBox block = null;
        Light sun = null;
        LightArea zone = null;
        GameObject boss = null;
        Host.Build(() =>
        {
            spring = Box<BaneObj>("Spring", "Untagged", Vector3.zero, Vector3.one).Set("sound", Clip("boing"));
            spring.gameObject.AddComponent<Animator>();
            spring.gameObject.AddComponent<AudioSource>();
            red = Box<JumpTile>("Red", "Untagged", Vector3.zero, Vector3.one).Set("red", true);
            red.gameObject.AddComponent<MeshRenderer>();
            blue = Box<JumpTile>("Blue", "Untagged", Vector3.zero, Vector3.one);
            blue.gameObject.AddComponent<MeshRenderer>();
            block = Box<SuperBox>("Block", "Untagged", Vector3.zero, Vector3.one).Set("Effect", Host.Prefab("Blast"));
            block.gameObject.AddComponent<Rigidbody>();
            boss = Box<BoxCollider>("Boss", "Untagged", Vector3.zero, Vector3.one).gameObject;
            sun = Make<Light>("Directional Light");
            zone = Box<LightArea>("Dark", "Untagged", Vector3.zero, Vector3.one).Set("r", 0.2f).Set("g", 0.3f).Set("b", 0.4f).Set("a", 1f);
        });
        Host.Frame();

        // The floor does not set the spring's Haneta flag. The runner does, and the spring plays
        // its clip.
        Host.Collide(spring.gameObject, p.floor);
        Assert.False(spring.GetComponent<Animator>().GetBool("Haneta"));
        Host.Collide(spring.gameObject, p.runner);
        Assert.True(spring.GetComponent<Animator>().GetBool("Haneta"));
        Assert.Equal("boing", spring.GetComponent<AudioSource>().oneShots[0].name);

        // The tiles start with red solid (alpha 1) and blue faded (0.3), and after 0.32 s only
        // red's collider is on. A Jump press swaps the alphas at once with both colliders on in
        // that frame, and 0.32 s later red's collider is off.
        Assert.Equal((1f, 0.3f), (red.GetComponent<Renderer>().material.color.a, blue.GetComponent<Renderer>().material.color.a));
        Host.Run(0.32f);
        Assert.Equal((true, false), (red.GetComponent<BoxCollider>().enabled, blue.GetComponent<BoxCollider>().enabled));
        Host.Press("Jump");
        Host.Frame();
        Assert.Equal((0.3f, 1f), (red.GetComponent<Renderer>().material.color.a, blue.GetComponent<Renderer>().material.color.a));
        Assert.Equal((true, true), (red.GetComponent<BoxCollider>().enabled, blue.GetComponent<BoxCollider>().enabled));
        Host.Run(0.32f);
        Assert.False(red.GetComponent<BoxCollider>().enabled);

        // Touching the boss before being pushed leaves the block. After the runner pushes it to
        // (-10, 0, 0), the boss trigger spawns one Blast and the block is gone next frame, with no
        // second Blast.
        Host.Trigger(block.gameObject, boss);
        Assert.True(block != null);
        Host.Collide(block.gameObject, p.runner);
        Assert.Equal(new Vector3(-10, 0, 0), block.GetComponent<Rigidbody>().velocity);
        Host.Trigger(block.gameObject, boss);
        Assert.Single(Host.Objects("Blast(Clone)"));
        Host.Frame();
        Assert.True(block == null);
        Assert.Single(Host.Objects("Blast(Clone)"));

        // The zone's colour is applied when the runner enters. An exit by the floor is ignored,
        // and the runner's exit restores white.
        Host.Trigger(zone.gameObject, p.runner);
        Assert.Equal(new Color(0.2f, 0.3f, 0.4f, 1f), sun.color);
        Host.Trigger(zone.gameObject, p.floor, "OnTriggerExit");
        Assert.Equal(0.2f, sun.color.r);
        Host.Trigger(zone.gameObject, p.runner, "OnTriggerExit");
        Assert.Equal(Color.white, sun.color);
    }

    [Fact]
    public void EffectsAndTriggeredObjectsRemoveThemselvesOnTheirTimers()
    {
        destroy effect = null, passed = null;
        effect goal = null, pipe = null;
        speedup popup = null;
        Host.Build(() =>
        {
            effect = Make<destroy>().Set("effect", true);
            passed = Box<destroy>("Passed", "Untagged", Vector3.zero, Vector3.one);
            goal = Make<effect>().Set("or", true);
            pipe = Make<effect>();
            popup = Make<speedup>();
        });
        Host.Frame();
        // Passed is triggered at about 0.02 s. The later checks at about 1.54, 2.04, 3.04, 11.94
        // and 12.06 s show the following. Speedup and the plain effect are gone by 1.54 s, and the
        // flagged destroy goes between 1.54 and 2.04 s. The effect with or set is gone by 3.04 s,
        // and Passed goes between 11.94 and 12.06 s.
        Host.Trigger(passed.gameObject, p.runner);
        Host.Run(1.52f);
        Assert.Equal((true, false), (popup == null, effect == null));
        Assert.True(pipe == null);
        Host.Run(0.5f);
        Assert.True(effect == null);
        Host.Run(1f);
        Assert.True(goal == null);
        Host.Run(8.9f);
        Assert.True(passed != null);
        Host.Run(0.12f);
        Assert.True(passed == null);

        // An effect with startDisplay set leads to the TitleMenu scene within 3.3 s.
        Host.Build(() => Make<effect>().Set("startDisplay", true));
        Host.Run(3.3f);
        Assert.Equal("TitleMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FadeObjectsFadeByCameraDistanceAndTitleModelsFaceTheirCamera()
    {
        FadeObject wall = null;
        TitleCame model = null;
        Host.Build(() =>
        {
            wall = Make<MeshRenderer>("Wall").gameObject.AddComponent<FadeObject>();
            // Alpha follows the wall's distance from the camera between hiddenDisanta 2 and
            // startDistance 6. At 4, halfway between, it is 0.5. At 1.5 it is 0 and at 7 it is 1.
            wall.startDistance = 6;
            wall.hiddenDisanta = 2;
            model = Make<TitleCame>().Set("Camera", p.came.gameObject);
        });
        Vector3 camera = p.came.transform.position;
        foreach ((float distance, float alpha) in new[] { (4f, 0.5f), (1.5f, 0f), (7f, 1f) })
        {
            wall.transform.position = camera + new Vector3(0, distance, 0);
            // The model is placed behind the camera on -z, so a forward z of 1 means it turns to
            // face the camera each frame.
            model.transform.position = camera + new Vector3(0, 0, -distance);
            Host.Frame();
            Assert.Equal(alpha, wall.GetComponent<Renderer>().material.color.a, 3);
            Assert.Equal(1f, model.transform.forward.z, 3);
        }
    }
}
