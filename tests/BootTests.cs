/*
 * Checks how each run's GManager starts up. It covers the first load from an empty progress file,
 * a save followed by a fresh run that loads the file back, a second Load in the same run, and the
 * rule that only the first manager survives. DataSave makes a _DataSave object with one flag set
 * to true and steps one frame, so the flag is handled in that frame before the asserts read gm and
 * the engine settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    private void DataSave(string flag)
    {
        Host.Build(() => Make<_DataSave>().Set(flag, true));
        Host.Frame();
    }

    [Fact]
    public void ASecondRunLoadsWhatTheFirstSaved()
    {
        // On an empty progress file the load still marks the manager loaded and applies defaults:
        // best score 0, quality level 4 and a target frame rate of 0.
        DataSave("Load");
        Assert.True(gm.loaded);
        Assert.Equal(0, gm.EndlessBestScore);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(0, Application.targetFrameRate);

        gm.clearStgae[3] = true;
        gm.medalNumber[3] = 2;
        gm.achievements[34] = true;
        gm.EndlessBestScore = 1200;
        gm.JetBestScore = 800;
        gm.FeverBestScore = 900;
        gm.skin = 2;
        gm.TotalScore = 5000;
        gm.allCoin = 77;
        // These two settings go straight into PlayerPrefs. After the reload, Quality 1 comes back
        // as quality level 2 and _FPS 30 as a target frame rate of 30.
        PlayerPrefs.SetInt("Quality", 1);
        PlayerPrefs.SetInt("_FPS", 30);
        DataSave("Save");

        // NewRun keeps only the progress file, so every value checked below must have gone through
        // Save and then Load.
        NewRun();
        DataSave("Load");
        Assert.True(gm.clearStgae[3]);
        // Stage 2 was never set and must still read false after the reload.
        Assert.False(gm.clearStgae[2]);
        Assert.Equal(2, gm.medalNumber[3]);
        Assert.True(gm.achievements[34]);
        Assert.Equal((1200, 800, 900), (gm.EndlessBestScore, gm.JetBestScore, gm.FeverBestScore));
        Assert.Equal((2, 5000, 77), (gm.skin, gm.TotalScore, gm.allCoin));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void LoadRunsOncePerRun()
    {
        DataSave("Load");
        gm.EndlessBestScore = 50;
        // The preference changes after the first Load. The second Load in the same run must leave
        // the value in memory, 50, untouched.
        PlayerPrefs.SetInt("_HighScoreEND", 999);
        DataSave("Load");
        Assert.Equal(50, gm.EndlessBestScore);
    }

    [Fact]
    public void ALaterManagerDestroysItsOwnObjectAndTheFirstSurvivesLoads()
    {
        GManager second = null;
        // A later GManager in the same run must remove itself. The first stays GManager.instance
        // and keeps its object named GManager across a scene load.
        Host.Build(() => second = new GameObject("Copy").AddComponent<GManager>());
        Host.Frame();
        Assert.Same(gm, GManager.instance);
        Assert.True(second == null);

        Host.LoadScene("Other");
        Assert.True(gm != null);
        Assert.Same(gm.gameObject, GameObject.Find("GManager"));
    }
}

public class FadeTests : GameTest
{
    [Fact]
    public void LoadSceneChangesTheSceneOnlyAfterItsFadeOut()
    {
        // LoadScene with a 1 s fade keeps Before active at 0.9 s with alpha between 0.8 and 1. By
        // 1.1 s After is active and still mostly covered, and by 2.1 s alpha is back to 0.
        Host.LoadScene("Before");
        Host.RegisterScene("After", () => new GameObject("Marker"));
        FadeManager.Instance.LoadScene("After", 1f);

        Host.Run(0.9f);
        Assert.Equal("Before", SceneManager.GetActiveScene().name);
        Assert.InRange(FadeManager.Instance.fadeAlpha, 0.8f, 1f);

        Host.Run(0.2f);
        Assert.Equal("After", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Marker"));
        Assert.True(FadeManager.Instance.fadeAlpha > 0.8f);

        Host.Run(1f);
        Assert.Equal(0f, FadeManager.Instance.fadeAlpha);
    }

    [Fact]
    public void LoadFadesOutAndInWithNoSceneChange()
    {
        Host.LoadScene("Hub");
        // Load alone fades to full cover (alpha 1 at 0.26 s) and back to 0 by 0.56 s without
        // leaving Hub.
        FadeManager.Instance.Load(0.25f);
        Host.Run(0.26f);
        Assert.Equal(1f, FadeManager.Instance.fadeAlpha);
        Host.Run(0.3f);
        Assert.Equal("Hub", SceneManager.GetActiveScene().name);
        Assert.Equal(0f, FadeManager.Instance.fadeAlpha);
    }
}
