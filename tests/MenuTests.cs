/*
 * Drives the title menu through OptionTitle buttons and OptionLoad controls. Button builds a menu
 * button with a whatButton number and an optional Slider or dropdown, and Click fires its
 * Button.onClick. The asserts then read back engine settings, PlayerPrefs, the four shared panels
 * or the active scene. Control builds a component of type T with an OptionLoad of a given type and
 * optional label, to check how settings flow back into the UI.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    private (bool, bool, bool, bool) Panels() { return (options.activeSelf, logo.activeSelf, title.activeSelf, select.activeSelf); }

    [Fact]
    public void OptionControlsApplyAndSaveTheirSettings()
    {
        // Button 8 applies the frame-rate slider. A value of 121 sets no cap (target 0) but stores
        // 121 in _FPS, while 30 sets a target of 30.
        OptionTitle fps = Button(8, typeof(Slider));
        fps.GetComponent<Slider>().value = 121;
        Click(fps);
        Assert.Equal(0, Application.targetFrameRate);
        Assert.Equal(121, PlayerPrefs.GetInt("_FPS"));
        fps.GetComponent<Slider>().value = 30;
        Click(fps);
        Assert.Equal(30, Application.targetFrameRate);

        // Button 24 applies quality one step higher than the dropdown: value 2 gives quality level
        // 3 and is stored as Quality 2.
        OptionTitle quality = Button(24, typeof(TMP_Dropdown));
        quality.GetComponent<TMP_Dropdown>().value = 2;
        Click(quality);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));

        // Button 11 copies its slider value into AudioListener.volume.
        OptionTitle volume = Button(11, typeof(Slider));
        volume.GetComponent<Slider>().value = 0.4f;
        Click(volume);
        Assert.Equal(0.4f, AudioListener.volume);

        // Button 9 sets the window: value 1 gives 960x540 windowed and value 0 gives 1920x1080
        // full screen.
        OptionTitle window = Button(9, typeof(TMP_Dropdown));
        window.GetComponent<TMP_Dropdown>().value = 1;
        Click(window);
        Assert.Equal((960, 540, false), (Screen.width, Screen.height, Screen.fullScreen));
        window.GetComponent<TMP_Dropdown>().value = 0;
        Click(window);
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

        // Button 1 asks the application to quit.
        Click(Button(1));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PanelButtonsShowTheirPanelAndHideTheRest()
    {
        // Button 3 shows Options only, 14 shows Select only, and 4 shows Logo and Title.
        Click(Button(3));
        Assert.Equal((true, false, false, false), Panels());
        Click(Button(14));
        Assert.Equal((false, false, false, true), Panels());
        Click(Button(4));
        Assert.Equal((false, true, true, false), Panels());
    }

    [Fact]
    public void SceneButtonsMoveAfterTheFade()
    {
        // Button 31 fades before moving: at 0.4 s the scene has not changed, and by 0.6 s
        // achievements is active. Button 33 likewise leads to closet.
        Click(Button(31));
        Host.Run(0.4f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("achievements", SceneManager.GetActiveScene().name);
        Click(Button(33));
        Host.Run(0.6f);
        Assert.Equal("closet", SceneManager.GetActiveScene().name);
    }

    private T Control<T>(int type, TextMeshProUGUI label = null) where T : Component
    {
        T control = null;
        Host.Build(() =>
        {
            control = Make<T>();
            control.gameObject.AddComponent<OptionLoad>().Set("type", type).Set("Text", label);
        });
        return control;
    }

    [Fact]
    public void OptionLoadFillsControlsFromSettingsAndKeepsLabelsCurrent()
    {
        PlayerPrefs.SetInt("Quality", 2);
        AudioListener.volume = 0.4f;
        Application.targetFrameRate = 0;
        // Type 1 fills a dropdown from the Quality preference, type 2 a slider from the listener
        // volume, and type 5 a slider from the frame rate, where 0 reads as 121.
        Assert.Equal(2, Control<TMP_Dropdown>(1).value);
        Assert.Equal(0.4f, Control<Slider>(2).value);
        Slider fps = Control<Slider>(5);
        Assert.Equal(121, fps.value);
        Application.targetFrameRate = 30;
        // Turning the object off and on again reads the current rate, now 30.
        fps.gameObject.SetActive(false);
        fps.gameObject.SetActive(true);
        Assert.Equal(30, fps.value);

        TextMeshProUGUI volumeLabel = Text(), fpsLabel = Text();
        // Types 3 and 4 keep labels current each frame: a volume of 0.4 shows as 40% and a target
        // of 30 as 30fps.
        Control<Text>(3, volumeLabel);
        Control<Text>(4, fpsLabel);
        Host.Frame();
        Assert.Equal("40%", volumeLabel.text);
        Assert.Equal("30fps", fpsLabel.text);
        // A target of 121 is put back to 0 on the next frame, and the label shows the unlimited
        // text.
        Application.targetFrameRate = 121;
        Host.Frame();
        Assert.Equal(0, Application.targetFrameRate);
        Assert.Equal("無制限", fpsLabel.text);
    }
}
