/*
 * Drives the main menu through the GameTest helpers and checks what each action leaves behind:
 * scene name, open panel, saved PlayerPrefs, audio volumes, vehicle and level choice, camera mode,
 * and printed output. Tests that need saved data seed PlayerPrefs before Program.Start. Buttons
 * are triggered by "Class.Method" name through Click, sometimes with an integer argument. Printed
 * runs an action and returns what it printed, so ad and URL calls can be counted as text. Tests
 * leave the menu through LevelSelection.Func_LoadLevel and come back with
 * GameStates.Func_MainMenu.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Job01_GameOpensOnMainMenuWithOneGameManager()
    {
        Program.Start();
        var first = GameManager.instance;
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, first.sound);
        // The round trip reloads the menu scene, so Assert.Same and Assert.Single together require
        // the first GameManager to survive the reload with no second copy left alongside it.
        Click("LevelSelection.Func_LoadLevel", 1);
        Click("GameStates.Func_MainMenu");
        Assert.Equal("MainMenu", Scene);
        Assert.Same(first, GameManager.instance);
        Assert.Single(Object.FindObjectsOfType<GameManager>(true));
    }

    [Fact]
    public void Job02_MenuOpensWithSavedSettingsCoinsAndLevel()
    {
        // Prefs are written before Program.Start so the menu reads them on its first load.
        PlayerPrefs.SetFloat("music", 0.4f);
        PlayerPrefs.SetFloat("sound", 0.6f);
        PlayerPrefs.SetInt("Cash", 700);
        PlayerPrefs.SetInt("LevelPassed", 3);
        var printed = Printed(Program.Start);
        var menu = Script<MainMenu>();
        // The listener stays at 1 although music is saved as 0.4, because the sliders set
        // individual sources, while the listener follows GameManager.sound, as the last three
        // lines show.
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0.4f, menu.Slider_Music.value);
        Assert.Equal(0.4f, menu.bgSound.volume);
        Assert.Equal(0.6f, menu.Slider_Sound.value);
        Assert.Equal(0.6f, menu.ButtonSound.volume);
        Assert.Equal("700", menu.totalCoins.text);
        Assert.Equal("700", menu.totalCoinsSetting.text);
        // A LevelPassed of 3 becomes the preselected level 3.
        Assert.Equal(3, GameManager.instance.level_Selected);
        Assert.Contains("Ad: banner at bottom", printed);

        // Only the in-memory sound flag changes here, not the "sound" pref, yet the reloaded menu
        // mutes the listener.
        GameManager.instance.sound = 0;
        Click("LevelSelection.Func_LoadLevel", 1);
        Click("GameStates.Func_MainMenu");
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void Job03_MenuButtonsSwitchPanelsAndExitQuits()
    {
        Program.Start();
        Click("MainMenu.Play");
        Assert.Equal("panel_LevelSelection", Panels());
        Click("MainMenu.Back_LevelSelection");
        Assert.Equal("panel_MainMenu", Panels());
        Click("MainMenu.btn_VehicleSelection");
        Assert.Equal("panel_VehicleSelection", Panels());
        Click("MainMenu.Back_VehicleSelection");
        Assert.Equal("panel_MainMenu", Panels());
        Click("MainMenu.Play_VehicleSelection");
        Assert.Equal("panel_LevelSelection", Panels());
        Click("MainMenu.Exit_MainMenu");
        Assert.Equal("panel_Quit", Panels());
        Click("MainMenu.btn_NO");
        Assert.Equal("panel_MainMenu", Panels());
        // The handler is attached just around the Exit click and removed afterwards, so it cannot
        // fire for a later test.
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Click("MainMenu.Exit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void MenuEscapeChain_QuitPanelThenBackFromEachPanel()
    {
        Program.Start();
        // Escape on the main panel opens the quit panel, and a second Escape closes it and prints
        // an admob line.
        Escape();
        Assert.Equal("panel_Quit", Panels());
        Assert.Contains("Ad: admob", Printed(Escape));
        Assert.Equal("panel_MainMenu", Panels());
        foreach (var open in new[] { "MainMenu.Play", "MainMenu.btn_Settings", "MainMenu.btn_VehicleSelection" })
        {
            Click(open);
            Escape();
            Assert.Equal("panel_MainMenu", Panels());
        }
    }

    [Fact]
    public void Job04_MenuSettingsSaveAndReset()
    {
        Program.Start();
        var menu = Script<MainMenu>();
        Click("MainMenu.btn_Settings");
        Assert.Equal("panel_Settings", Panels());
        // Setting the slider alone saves nothing. Func_music then stores the value, applies it to
        // bgSound, and sets every traffic car's maximum engine volume.
        menu.Slider_Music.value = 0.3f;
        Click("MainMenu.Func_music");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0.3f, menu.bgSound.volume);
        Assert.All(menu.trafficCars, car => Assert.Equal(0.3f, car.GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume));
        Click("MainMenu.Music_SLider");
        Assert.Equal(1f, AudioListener.volume);
        menu.Slider_Sound.value = 0.2f;
        Click("MainMenu.Func_sound");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("sound"));
        menu.Slider_Sound.value = 0.5f;
        Click("MainMenu.Sound_SLider");
        Assert.Equal(0.5f, menu.ButtonSound.volume);

        // Reset returns both prefs, the music slider, the listener and the traffic cars to 1.
        Click("MainMenu.Func_ResetSettings");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(1f, menu.Slider_Music.value);
        Assert.All(menu.trafficCars, car => Assert.Equal(1f, car.GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume));
        Click("MainMenu.btn_Settings_Apply");
        Assert.Equal("panel_MainMenu", Panels());
    }

    [Fact]
    public void Job05_SteeringChoiceSetsTheSettings()
    {
        Program.Start();
        // Argument 2 chooses the steering wheel, 3 the accelerometer, and 1 clears both flags.
        Click("MainMenu.btn_SelectControls", 2);
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        Click("MainMenu.btn_SelectControls", 3);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        Click("MainMenu.btn_SelectControls", 1);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering || RCC_Settings.Instance.useSteeringWheelForSteering);
    }

    [Fact]
    public void Job06_StoreLinksOpenTheirAddresses()
    {
        Program.Start();
        var menu = Printed(() =>
        {
            Click("MainMenu.More_Games");
            Click("MainMenu.Func_RateUS");
            for (int ad = 1; ad <= 3; ad++) Click("MainMenu.Func_GameAd", ad);
        });
        // One More_Games, one RateUS and three GameAd clicks give 5 OpenURL lines. Splitting on
        // the marker yields one more piece than there are occurrences, hence the minus one.
        Assert.Equal(5, menu.Split("OpenURL https://").Length - 1);
        Click("LevelSelection.Func_LoadLevel", 1);
        var game = Printed(() => { for (int ad = 1; ad <= 3; ad++) Click("GameStates.Func_GameAd", ad); });
        // In gameplay only the three GameAd buttons are clicked, so exactly 3 URLs are expected.
        Assert.Equal(3, game.Split("OpenURL https://").Length - 1);
    }

    [Fact]
    public void Job07_VehicleChoiceNeedsCashThenContinueOpensLevels()
    {
        // 2000 cash affords vehicle 2 but not vehicle 3, so the second Next keeps the choice at 2,
        // shows the warning and hides Continue's image.
        PlayerPrefs.SetInt("Cash", 2000);
        Program.Start();
        var selection = Script<VehicleSelection>();
        Click("MainMenu.btn_VehicleSelection");
        Assert.True(selection.Vehicle[0].activeSelf && selection.Tag[0].activeSelf);
        Assert.Equal("2000", selection.cash.text);
        Click("VehicleSelection.Func_Next_Vehicle");
        Assert.Equal(2, GameManager.instance.vehicleSelected);
        // vehicleSelected counts from 1 while the arrays count from 0, so choice 2 shows
        // Vehicle[1].
        Assert.True(selection.Vehicle[1].activeSelf && selection.Stats[1].activeSelf && !selection.Vehicle[0].activeSelf);
        Click("VehicleSelection.Func_Next_Vehicle");
        Assert.Equal(2, GameManager.instance.vehicleSelected);
        Assert.True(selection.AmountNotEnough.activeSelf);
        Assert.False(selection.btnContinue.GetComponent<UnityEngine.UI.Image>().enabled);
        // Continue opens level selection and swaps the selection camera for RCCCamera.
        Click("LevelSelection.Func_VehicleSelect");
        Assert.Equal("panel_LevelSelection", Panels());
        Assert.Null(Active("VehicleSelectionCamera"));
        Assert.NotNull(Active("RCCCamera"));
    }

    [Fact]
    public void VehicleChoice_EachThresholdAndTheWrapToVehicleOne()
    {
        // With 8000 cash the choices go 2, 3, 4, and the fourth Next is refused and stays at 4.
        PlayerPrefs.SetInt("Cash", 8000);
        Program.Start();
        var selection = Script<VehicleSelection>();
        Click("MainMenu.btn_VehicleSelection");
        foreach (var expected in new[] { 2, 3, 4, 4 })
        {
            Click("VehicleSelection.Func_Next_Vehicle");
            Assert.Equal(expected, GameManager.instance.vehicleSelected);
        }
        Assert.True(selection.AmountNotEnough.activeSelf);
        // A Next after a refusal wraps to vehicle 1, hiding Vehicle[4] and the warning.
        Click("VehicleSelection.Func_Next_Vehicle");
        Assert.Equal(1, GameManager.instance.vehicleSelected);
        Assert.True(selection.Vehicle[0].activeSelf && !selection.Vehicle[4].activeSelf && !selection.AmountNotEnough.activeSelf);
        // Previous from vehicle 1 leaves Vehicle[0] shown.
        Click("VehicleSelection.Func_Previous_Vehicle");
        Assert.True(selection.Vehicle[0].activeSelf);
        // Four Nexts from vehicle 1 again end on a refusal at 4. Cash is then raised to 10000, and
        // Previous lands on 4 with Continue enabled.
        for (int i = 0; i < 4; i++) Click("VehicleSelection.Func_Next_Vehicle");
        PlayerPrefs.SetInt("Cash", 10000);
        Click("VehicleSelection.Func_Previous_Vehicle");
        Assert.Equal(4, GameManager.instance.vehicleSelected);
        Assert.True(selection.Vehicle[3].activeSelf && selection.btnContinue.GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void Job08_LevelChoiceUnlocksUpToPassedAndLoadsTheLevel()
    {
        // LevelPassed 2 makes buttons 0 to 2 playable. Button 3 stays disabled, and its Lock
        // overlay is the clickable part.
        PlayerPrefs.SetInt("LevelPassed", 2);
        Program.Start();
        var levels = Script<LevelSelection>();
        Click("MainMenu.Play");
        Assert.True(levels.levelButtons[2].interactable && !levels.Lock[2].GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.False(levels.levelButtons[3].interactable);
        Assert.True(levels.Lock[3].interactable);
        Click("LevelSelection.func_LockButtonClick");
        Assert.True(levels.LevelLocked.enabled);
        // The locked message must clear within 1.1 seconds.
        Program.Wait(1.1f);
        Assert.False(levels.LevelLocked.enabled);
        Click("LevelSelection.Back");
        Assert.Equal("panel_MainMenu", Panels());

        Click("MainMenu.Play");
        // Func_LoadLevel is called directly. It shows the loading panel first, and only after one
        // Step is the "Scene" scene loaded, level 4 saved under "level" and the listener at 0.
        levels.Func_LoadLevel(4);
        Assert.Equal("panel_Loading", Panels());
        Program.Step();
        Assert.Equal("Scene", Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void Job09_CameraIsCinematicWhileMainOrLevelPanelIsOpen()
    {
        Program.Start();
        var camera = Script<RCC_Camera>();
        // The menu opens in CINEMATIC mode. TPS set on the vehicle panel holds after a step, and
        // opening level selection forces CINEMATIC again.
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, camera.cameraMode);
        Click("MainMenu.btn_VehicleSelection");
        camera.ChangeCamera(RCC_Camera.CameraMode.TPS);
        Program.Step();
        Assert.Equal(RCC_Camera.CameraMode.TPS, camera.cameraMode);
        Click("MainMenu.Play_VehicleSelection");
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, camera.cameraMode);
    }

    [Fact]
    public void Job10_LevelMarkShowsTheSelectedLevel()
    {
        PlayerPrefs.SetInt("LevelPassed", 3);
        Program.Start();
        Click("MainMenu.Play");
        var mark = Script<LockLevel>().transform;
        // With LevelPassed 3, exactly child 3 of the mark is active.
        for (int i = 0; i < mark.childCount; i++) Assert.Equal(i == 3, mark.GetChild(i).gameObject.activeSelf);
    }

    [Fact]
    public void CoinLabels_NewInstallShowsZeroAndGameplayShowsCash()
    {
        // With no Cash pref the coin labels read "0".
        Program.Start();
        Assert.Equal("0", Script<MainMenu>().totalCoins.text);
        Click("MainMenu.btn_VehicleSelection");
        Assert.Equal("0", Script<VehicleSelection>().cash.text);
        // Cash written after start still appears in the gameplay coin label, so the label reads
        // the pref once level 1 starts.
        PlayerPrefs.SetInt("Cash", 900);
        Play(1);
        Assert.Equal("900", Script<PlayerScript>().Coins_gameplay.text);
    }
}
