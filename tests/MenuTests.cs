/*
 * Exercises the menu scripts through the Game and Host helpers: each test builds a scene, drives
 * it with clicks, key presses, slider or toggle changes or simulated time, then checks active
 * panels, the current scene, time scale, saved PlayerPrefs values, mixer parameters and
 * post-processing overrides. Game.Start takes a setup action and the scene names that may be
 * loaded. A scene switch only shows after Host.Step, so every check of Game.Scene follows a step.
 * SettingsScreen assembles a Settings component by hand and wires its sliders and toggles to the
 * handlers before the tests switch it on.
 */
using System.Linq;
using Assets.InputSystem;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MenuTests
{
    /// <summary>
    /// Walks the main menu. Levels swaps the main panel for the level panel and Back swaps it back.
    /// Exit must request a quit. Settings and Play each load their scene on the next step, and
    /// MainMenu is reloaded in between so a fresh MAIN_MENU is looked up.
    /// </summary>
    [Fact]
    public void MainMenuButtonsOpenTheLevelsPanelSettingsCutsceneAndQuit()
    {
        Game.Start(MainMenu, "MainMenu", "Cutscene1", "Settings");
        var menu = Game.Find<MAIN_MENU>();
        Assert.False(menu.levelsmenu.activeSelf);
        Game.Click(menu.mainmenu, "Levels");
        Assert.True(menu.levelsmenu.activeSelf && !menu.mainmenu.activeSelf);
        Game.Click(menu.levelsmenu, "Back");
        Assert.True(menu.mainmenu.activeSelf && !menu.levelsmenu.activeSelf);
        Game.Click(menu.mainmenu, "Exit");
        Assert.True(Host.QuitCalled);
        Game.Click(menu.mainmenu, "Settings");
        Host.Step();
        Assert.Equal("Settings", Game.Scene);
        Host.Load("MainMenu");
        Game.Click(Game.Find<MAIN_MENU>().mainmenu, "Play");
        Host.Step();
        Assert.Equal("Cutscene1", Game.Scene);
        Game.NoErrors();
    }

    [Fact]
    public void FirstLaunchSetsDefaultsAndALaterLaunchKeepsThePlayersSettings()
    {
        Game.Start(MainMenu, "MainMenu");
        // On a first launch the FirstLaunch marker is written as 9999, and the effect flags come
        // out in key order: vignette, grain and motion blur at 0, bloom at 1.
        Assert.Equal(new[] { 9999, 0, 0, 0, 1 }, new[] { "FirstLaunch", "VingetteActivated", "GrainActivated", "MotionBlurActivated", "BloomActivated" }
            .Select(PlayerPrefs.GetInt));
        // The default volumes are full effects (1) and half music (0.5).
        Assert.Equal((1f, 0.5f), (PlayerPrefs.GetFloat("EffectsVolume"), PlayerPrefs.GetFloat("MusicVolume")));
        PlayerPrefs.SetFloat("MusicVolume", 0.2f);
        // Once the marker exists, a reload must not reset anything, so the 0.2 music volume
        // survives.
        Host.Load("MainMenu");
        Host.Step();
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicVolume"));
    }

    [Fact]
    public void ApplySettingsSetsMixerAndEffectsFromPlayerPrefsAtLevelStart()
    {
        // The preferences are written before Level1 is built so that ApplySettings reads them
        // during level start.
        Game.Start(() =>
        {
            PlayerPrefs.SetFloat("MusicVolume", 0f);
            PlayerPrefs.SetFloat("EffectsVolume", 0.1f);
            PlayerPrefs.SetInt("MotionBlurActivated", 1);
            PlayerPrefs.SetInt("GrainActivated", 1);
            Level1();
        });
        var s = Game.Find<ApplySettings>();
        s.audioController.GetFloat("MusicVol", out float music);
        s.audioController.GetFloat("FXVol", out float fx);
        // A stored music volume of 0 is expected on MusicVol as -209.99, and an effects volume of
        // 0.1 on FXVol as -29.99.
        Assert.Equal(-209.99f, music, 2);
        Assert.Equal(-29.99f, fx, 4);
        // Here the stored flags map straight onto the overrides. BloomActivated is unset (0), so
        // bloom is off, while motion blur and grain, both set to 1, are on.
        Assert.Equal(new[] { false, true, false, true }, new VolumeComponent[] { Get<Bloom>(s.profile), Get<MotionBlur>(s.profile), Get<Vignette>(s.profile), Get<FilmGrain>(s.profile) }.Select(c => c.active));
    }

    /// <summary>
    /// Returns the override of type T held by the profile, or null when TryGet finds none.
    /// </summary>
    static T Get<T>(VolumeProfile p) where T : VolumeComponent { p.TryGet(out T c); return c; }

    /// <summary>
    /// Builds the Settings object inactive, so its setup runs only when a test calls
    /// SetActive(true). The grain and vignette toggles get no listeners, so only the two sliders
    /// and the bloom and blur toggles write back on change.
    /// </summary>
    static Settings SettingsScreen()
    {
        var s = Go("Settings", null, false).AddComponent<Settings>();
        s.m_value = Add<Text>("MusicValue").gameObject;
        s.ef_value = Add<Text>("FxValue").gameObject;
        (s.musicSlider, s.FXSlider) = (Add<Slider>("Music"), Add<Slider>("Fx"));
        (s.BloomToggle, s.BlurToggle, s.GrainToggle, s.VignetteToggle) = (Add<Toggle>("Bloom"), Add<Toggle>("Blur"), Add<Toggle>("Grain"), Add<Toggle>("Vignette"));
        s.musicSlider.onValueChanged.AddListener(_ => s.SetMusicVolume());
        s.FXSlider.onValueChanged.AddListener(_ => s.SetFxVolume());
        s.BloomToggle.onValueChanged.AddListener(_ => s.SetBloom());
        s.BlurToggle.onValueChanged.AddListener(_ => s.SetBlur());
        // A fresh mixer and a profile holding all four overrides let the tests read back whatever
        // the screen sets.
        s.audioController = new AudioMixer();
        s.profile = new VolumeProfile();
        s.profile.Add<Bloom>();
        s.profile.Add<MotionBlur>();
        s.profile.Add<Vignette>();
        s.profile.Add<FilmGrain>();
        return s;
    }

    [Fact]
    public void SettingsScreenShowsAndSavesVolumesAndEffects()
    {
        Settings s = null;
        Game.Start(() =>
        {
            PlayerPrefs.SetFloat("MusicVolume", 0.5f);
            PlayerPrefs.SetFloat("EffectsVolume", 0.8f);
            PlayerPrefs.SetInt("BloomActivated", 1);
            s = SettingsScreen();
        }, "Settings");
        s.gameObject.SetActive(true);
        // A stored 0.5 shows as the music slider value and as the label "50%".
        Assert.Equal((0.5f, 0.8f, "50%"), (s.musicSlider.value, s.FXSlider.value, s.m_value.GetComponent<Text>().text));
        // The toggles show the inverse of the stored flags: BloomActivated 1 leaves the bloom
        // toggle off, and the unset motion blur flag (0) turns the blur toggle on.
        Assert.Equal((false, true), (s.BloomToggle.isOn, s.BlurToggle.isOn));
        Assert.True(Get<Bloom>(s.profile).active);
        Assert.False(Get<MotionBlur>(s.profile).active);
        s.musicSlider.value = 0.3f;
        s.BloomToggle.isOn = true;
        // Moving the slider to 0.3 saves 0.3 and relabels the screen "30%". Switching the bloom
        // toggle on stores 0, again inverted, and turns the bloom override off.
        Assert.Equal((0.3f, "30%", 0), (PlayerPrefs.GetFloat("MusicVolume"), s.m_value.GetComponent<Text>().text, PlayerPrefs.GetInt("BloomActivated")));
        s.audioController.GetFloat("MusicVol", out float music);
        // The mixer receives 30 times log10 of the slider value: for 0.3 that is -0.5229 × 30 ≈
        // -15.686.
        Assert.Equal(Mathf.Log10(0.3f) * 30, music, 3);
        Assert.False(Get<Bloom>(s.profile).active);
        s.BlurToggle.isOn = false;
        // Switching the blur toggle off stores 1 for motion blur.
        Assert.Equal(1, PlayerPrefs.GetInt("MotionBlurActivated"));
    }

    [Fact]
    public void SettingsScreenTreatsBothVolumesAtZeroAsFullAndOneAsSilent()
    {
        Settings s = null;
        Game.Start(() => s = SettingsScreen(), "Settings");
        s.gameObject.SetActive(true);
        // With nothing saved, both sliders start at 1 and the effects label reads "100%".
        Assert.Equal((1f, 1f, "100%"), (s.musicSlider.value, s.FXSlider.value, s.ef_value.GetComponent<Text>().text));
        PlayerPrefs.SetFloat("MusicVolume", 0f);
        // Turning the object off and on again makes the screen reread the saved values, so the
        // explicit 0 reaches the mixer as -209.99.
        s.gameObject.SetActive(false);
        s.gameObject.SetActive(true);
        s.audioController.GetFloat("MusicVol", out float music);
        Assert.Equal(-209.99f, music, 2);
    }

    [Fact]
    public void TouchButtonScaleSliderScalesTheCanvasAndRemembersIt()
    {
        ScaleSlider slider = null;
        Game.Start(() =>
        {
            var canvas = Add<CanvaScaler>("TouchCanvas");
            canvas.canva = canvas.gameObject.AddComponent<Canvas>();
            canvas.gameObject.AddComponent<CanvasScaler>();
            slider = Add<ScaleSlider>("ScaleSlider");
            slider.canvas = canvas;
            slider.scaleValue = Add<Text>("ScaleValue");
            slider.scaleSlider = Add<Slider>("Slider");
            // A maximum of 2 lets the scale go past 100%.
            slider.scaleSlider.maxValue = 2f;
            slider.scaleSlider.onValueChanged.AddListener(_ => slider.SetCanvasScale());
        }, "Settings");
        Assert.Equal("100%", slider.scaleValue.text);
        // A value of 1.5 must show "150%", be saved under the TouchButtonScele key and leave the
        // CanvasScaler reference resolution at 1920×720.
        slider.scaleSlider.value = 1.5f;
        Assert.Equal(("150%", 1.5f), (slider.scaleValue.text, PlayerPrefs.GetFloat("TouchButtonScele")));
        Assert.Equal(new Vector2(1920f, 720f), Game.Find<CanvasScaler>().referenceResolution);
    }

    [Fact]
    public void PauseMenuButtonsResumeSwitchToSettingsRestartAndLeave()
    {
        Game.Start(Level1, "Level1", "MainMenu");
        var pause = Game.Find<PauseMenu>();
        // Escape opens the pause panel, freezes time at 0 and selects the Resume button for
        // keyboard or pad navigation.
        Game.Key("escape");
        Assert.Equal((true, 0f, "Resume"), (pause.Panel.activeSelf, Time.timeScale, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name));
        Game.Click(pause.MainMenu, "SettingsButton");
        Assert.True(pause.SettingsMenu.activeSelf && !pause.MainMenu.activeSelf);
        Game.Click(pause.SettingsMenu, "BackButton");
        // Going back from settings and then choosing Resume closes the panel, restores time scale
        // 1 and re-enables the Player action map.
        Game.Click(pause.MainMenu, "Resume");
        Assert.Equal((false, 1f), (pause.Panel.activeSelf, Time.timeScale));
        Assert.True(PlayerInputManager.PlayerInput.Player.enabled);
        Game.Click(pause.MainMenu, "Restart");
        Host.Step();
        Assert.Equal("Level1", Game.Scene);
        // Restart reloads Level1 and destroys the old PauseMenu, so Unity's overloaded bool test
        // on it is false and a new one must be found for ToMenu.
        Assert.False(pause);
        Game.Click(Game.Find<PauseMenu>().MainMenu, "ToMenu");
        Host.Step();
        Assert.Equal("MainMenu", Game.Scene);
        Game.NoErrors();
    }

    [Fact]
    public void DebugPanelListsScenesGoesToATypedSceneAndShowsErrorForAnUnknownOne()
    {
        debug panel = null;
        Game.Start(() =>
        {
            // The panel starts inactive so that its scene list and current-scene text are filled
            // only when the test enables it.
            panel = Go("Debug", null, false).AddComponent<debug>();
            panel.sceny = Add<TMP_Text>("Scenes");
            panel.input = Add<TMP_InputField>("Input");
            panel.screenText = Add<Text>("Screen");
        }, "Level1", "MainMenu");
        panel.gameObject.SetActive(true);
        // Each scene is listed as its name, two spaces and its build index in parentheses, in the
        // order given to Game.Start.
        Assert.Equal("Level1  (0)\nMainMenu  (1)\n", panel.sceny.text);
        Assert.EndsWith("Current Scene: Level1 (0)", panel.screenText.text);
        panel.input.text = "Nowhere";
        // An unknown name leaves the scene as it is and shows "error" in the input, which is
        // cleared again within 0.8 seconds.
        panel.GoToScene();
        Assert.Equal("error", panel.input.text);
        Host.Run(0.8f);
        Assert.Equal("", panel.input.text);
        panel.input.text = "MainMenu";
        panel.GoToScene();
        Host.Step();
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void FpsCounterShowsTheRateInGreenYellowOrRed()
    {
        Text text = null;
        Game.Start(() => Go("Fps").AddComponent<fps_count>().txtFPS = (text = Add<Text>("FpsText")).gameObject);
        // At the starting frame time the counter shows 50 in green with alpha 0.8.
        Assert.Equal(("50", new Color(0f, 1f, 0f, 0.8f)), (text.text, text.color));
        // At 0.03 s per frame the rate is 1/0.03 ≈ 33.3, shown as "33" and coloured yellow.
        Host.FrameTime = 0.03f;
        Host.Run(0.12f);
        Assert.Equal("33", text.text);
        Assert.Equal(new Color(1f, 1f, 0f, 0.8f), text.color);
        // At 0.05 s per frame the rate is 20, shown in red.
        Host.FrameTime = 0.05f;
        Host.Run(0.2f);
        Assert.Equal(("20", new Color(1f, 0f, 0f, 0.8f)), (text.text, text.color));
    }
}
