/*
 * Plays whole levels through the game's button handlers, Escape presses and host drives, then
 * checks panels, prefs, texts and scene settings. It covers placement and lighting for all fifteen
 * levels, the frozen objective and countdown, pausing, in-level settings, checkpoints, damage, the
 * bus stop, completion rewards, level navigation and rotating house ads. States and Bus are looked
 * up on each use, so after a scene load they name the new level's objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static GameStates States { get { return Script<GameStates>(); } }

    static GameObject Bus { get { return GameObject.FindGameObjectWithTag("Player"); } }

    [Fact]
    public void Job11_LevelPlacesItsPointsVehicleAndNight()
    {
        // Music is saved before the level loads so the rain can take its volume; level 3 uses
        // index 2 of every point list.
        PlayerPrefs.SetFloat("music", 0.5f);
        Play(3);
        var gamePlay = Script<GamePlay>();
        Assert.Equal(gamePlay.DestinationPoint[2].transform.position, gamePlay.Destination.transform.position);
        Assert.Equal(gamePlay.TemporaryParkingPoint[2].transform.position, gamePlay.TemporaryParking.transform.position);
        Assert.Equal(gamePlay.PassengersInPoint[2].transform.position, gamePlay.PassengersIn.transform.position);
        Assert.Same(gamePlay.playerVehicle[0], Bus);
        Assert.Equal(gamePlay.PlayerPos[2].transform.position, Bus.transform.position);
        Assert.Same(Bus, Script<bl_MiniMap>().m_Target);
        Assert.Same(Bus.transform, Script<RCC_Camera>().playerCar);
        Assert.True(Bus.GetComponent<RCC_CarControllerV3>().highBeamHeadLightsOn);
        Assert.Same(gamePlay.SkyboxNight, RenderSettings.skybox);
        // Red plus alpha summing to 0 means both were set to 0, replacing the grey ambient that
        // every scene load starts from.
        Assert.Equal(0f, RenderSettings.ambientLight.r + RenderSettings.ambientLight.a);
        Assert.NotNull(Active("CameraLight"));
        Assert.NotNull(Active("Environment1"));
        Assert.NotNull(Active("LevelObject3"));
        Assert.Equal(0.5f, gamePlay.Rain.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void NightLevelsAndOddEnvironments_AcrossAllFifteenLevels()
    {
        // Day levels keep the null skybox that each scene load sets, so a non-null skybox marks
        // night.
        int[] night = { 2, 3, 5, 6, 8, 10, 11, 12, 14, 15 };
        for (int level = 1; level <= 15; level++)
        {
            Play(level);
            bool isNight = night.Contains(level);
            Assert.Equal(isNight, RenderSettings.skybox != null);
            Assert.Equal(isNight, Active("CameraLight") != null);
            Assert.Equal(isNight, Bus.GetComponent<PlayerScript>().lights.activeSelf);
            if (!isNight) Assert.Null(Active("Rain"));
            // Environments alternate: odd levels show Environment1, even ones Environment2.
            Assert.Equal(level % 2 == 1, Active("Environment1") != null);
            Assert.Equal(level % 2 == 0, Active("Environment2") != null);
        }
    }

    [Fact]
    public void RainFollowsMusicDefaultOnNewInstall()
    {
        Play(2);
        Assert.Equal(1f, Script<GamePlay>().Rain.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void Job12_ObjectiveFreezesThenClockCountsDownToFail()
    {
        Program.Start();
        Click("LevelSelection.Func_LoadLevel", 1);
        // The objective panel freezes time, and since deltaTime is frame time times timeScale, a
        // one-second wait leaves the clock at its 1:30 start.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("panel_Objective", Panels());
        Program.Wait(1);
        Assert.Equal("1:30", States.timer.text);
        Click("GameStates.func_ContinueGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("", Panels());
        // Ten seconds off 90 leaves 80, shown as 1:20.
        Program.Wait(10);
        Assert.Equal("1:20", States.timer.text);
        // Neither timeIsStop nor a Win value of 1 lets the clock run.
        States.timeIsStop = true;
        Program.Wait(5);
        Assert.Equal("1:20", States.timer.text);
        States.timeIsStop = false;
        GameManager.instance.Win = 1;
        Program.Wait(5);
        Assert.Equal("1:20", States.timer.text);
        GameManager.instance.Win = 0;
        // 81 more seconds pass the remaining 80, so the clock runs out and the fail panel opens.
        Program.Wait(81);
        Assert.Equal("panel_LevelFail", Panels());
    }

    [Fact]
    public void Timer_RoundsFiftyNinePointSixToOneMinute()
    {
        Play(1);
        // 59.6 seconds must show as a full minute, 1:00, not as 0:59 or 0:60.
        States.UpdateLevelTimer(59.6f);
        Assert.Equal("1:00", States.timer.text);
    }

    [Fact]
    public void Job13_EscapePausesAndResumes()
    {
        Program.Start();
        Click("LevelSelection.Func_LoadLevel", 1);
        // Two presses while the objective is up leave it the only panel, with time still frozen.
        Escape();
        Escape();
        Assert.Equal("panel_Objective", Panels());
        Assert.Equal(0f, Time.timeScale);
        Click("GameStates.func_ContinueGame");
        // Once playing, Escape toggles the pause panel, freezing time and muting the listener,
        // then back; it also closes a pause opened by button, and opens one after the Resume
        // button.
        Escape();
        Assert.Equal("panel_Pause", Panels());
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Escape();
        Assert.Equal("", Panels());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Click("GameStates.Func_Pause_Game");
        Assert.Equal("panel_Pause", Panels());
        Escape();
        Assert.Equal("", Panels());
        Click("GameStates.Func_Resume_Game");
        Escape();
        Assert.Equal("panel_Pause", Panels());
    }

    [Fact]
    public void VehicleFive_StartsTheLevelAndEscapePauses()
    {
        PlayerPrefs.SetInt("Cash", 10000);
        Play(1, 5);
        Assert.Equal("10000", States.totalCoinsSetting.text);
        Escape();
        Assert.Equal("panel_Pause", Panels());
    }

    [Fact]
    public void Job14_InLevelSettingsAndControls()
    {
        Play(1, 2);
        // Engine components of every player vehicle, in order; the chosen vehicle 2 is index 1.
        var engines = States.Player.Select(p => p.GetComponent<RCC_CarControllerV3>()).ToArray();
        Click("GameStates.btn_Settings");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("panel_Settings", Panels());
        States.Slider_Music.value = 0.4f;
        Click("GameStates.Func_music");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0.4f, States.bgSound.volume);
        // Music changes the first two engines' sound volume and leaves the third at 1, while sound
        // below sets only the chosen vehicle's engine.
        Assert.Equal(new[] { 0.4f, 0.4f, 1f }, engines.Take(3).Select(e => e.maxEngineSoundVolume));
        Click("GameStates.Music_SLider");
        Assert.Equal(1f, AudioListener.volume);
        States.Slider_Sound.value = 0.3f;
        Click("GameStates.Func_sound");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("sound"));
        Click("GameStates.Sound_SLider");
        Assert.Equal(0.3f, engines[1].maxEngineSoundVolume);
        // Reset puts music, the sound slider and the engine volume back to 1.
        Click("GameStates.Func_ResetSettings");
        Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(1f, States.Slider_Sound.value);
        Assert.Equal(1f, engines[1].maxEngineSoundVolume);
        // The control buttons are exclusive: steering wheel, then tilt, which clears the wheel,
        // then buttons, which clear both.
        Click("GameStates.btn_SteeringControls");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Click("GameStates.btn_TiltControls");
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering && !RCC_Settings.instance.useSteeringWheelForSteering);
        Click("GameStates.btn_ButtonControls");
        Assert.False(RCC_Settings.instance.useAccelerometerForSteering || RCC_Settings.instance.useSteeringWheelForSteering);
        Click("GameStates.btn_Settings_Apply");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("", Panels());
    }

    [Fact]
    public void Job15_CheckpointsInTurnScoreAndDistance()
    {
        // Cash and high score are preset so the pause texts can be checked against known values.
        PlayerPrefs.SetInt("Cash", 150);
        PlayerPrefs.SetInt("HighScore", 500);
        Play(1);
        var player = Bus.GetComponent<PlayerScript>();
        // Six checkpoints, 0 to 5, are found in turn and a seventh drive finds none; the run ends
        // with score 223 and a failed-distance text of 300.
        for (int i = 0; i <= 5; i++) Assert.Contains("CheckPoint" + i, Drive("CheckPoint"));
        Assert.Equal("no CheckPoint to drive to", Program.Drive("CheckPoint"));
        Assert.Equal(223, PlayerPrefs.GetInt("Score"));
        Assert.Equal("223", player.Pause_Score_Text.text);
        Assert.Equal("223", player.LevelComplete_Score_Text.text);
        Assert.Equal("300", player.distance_Failed.text);
        Assert.Equal("150", player.totalCashPause.text);
        Assert.Equal("500", player.Pause_HighScore_text.text);
    }

    [Fact]
    public void Job16_DamageThenWaterFailsTheLevel()
    {
        Play(1);
        var health = Bus.GetComponent<PlayerScript>().HealthImage;
        // A hurdle takes 0.1 of health and traffic 0.2, from 1 to 0.9 to 0.7.
        Drive("Hurdle");
        Assert.Equal(0.9f, health.fillAmount, 3);
        Drive("Traffic");
        Assert.Equal(0.7f, health.fillAmount, 3);
        // Water fails the level with an interstitial ad; two Escape presses then leave the fail
        // panel up with time and sound still off.
        Assert.Contains("Ad: interstitial", Printed(() => Drive("Water")));
        Escape();
        Escape();
        Assert.Equal("panel_LevelFail", Panels());
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void EmptyHealth_FailsOnce()
    {
        Play(1);
        // At 0.1 health one hurdle empties the bar; over another second the interstitial must
        // print exactly once, so the fail is not repeated each frame.
        Bus.GetComponent<PlayerScript>().HealthImage.fillAmount = 0.1f;
        var printed = Printed(() =>
        {
            Drive("Hurdle");
            Program.Wait(1);
        });
        Assert.Equal("panel_LevelFail", Panels());
        Assert.Single(printed.Split('\n'), line => line.Contains("Ad: interstitial"));
    }

    [Fact]
    public void Job17_BusStopBoardsPassengersThenControlsReturn()
    {
        Play(4);
        var player = Bus.GetComponent<PlayerScript>();
        var camera = Script<RCC_Camera>();
        // Level 4: entering the bus stop freezes the bus, stops the clock, silences the background
        // sound, plays the wheel camera's animation and switches to WHEEL mode.
        Drive("TempPark");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Bus.GetComponent<Rigidbody>().constraints);
        Assert.True(States.timeIsStop);
        Assert.Equal(0f, player.backgroundSound.volume);
        Assert.Equal("cameraRotation", Bus.transform.Find("Wheel Camera").GetComponent<Animator>().lastPlayed);
        Assert.Equal(RCC_Camera.CameraMode.WHEEL, camera.cameraMode);
        Assert.True(player.Destination.activeSelf && !player.TemporaryPakring.activeSelf && player.DisableControls.activeSelf);
        // Two seconds in, passengers are hidden and the background is back at 0.3; by 8.1 seconds
        // the bus is free and third-person control returns.
        Program.Wait(2);
        Assert.All(player.PassengersIn, p => Assert.False(p.activeSelf));
        Assert.Equal(0.3f, player.backgroundSound.volume);
        Program.Wait(6.1f);
        Assert.Equal(RigidbodyConstraints.None, Bus.GetComponent<Rigidbody>().constraints);
        Assert.Equal(RCC_Camera.CameraMode.TPS, camera.cameraMode);
        Assert.False(States.timeIsStop || player.DisableControls.activeSelf);

        // Level 5 turns the wheel camera the other way.
        Play(5);
        Drive("TempPark");
        Assert.Equal("cameraRotationRight", Bus.transform.Find("Wheel Camera").GetComponent<Animator>().lastPlayed);
    }

    [Fact]
    public void Job18_ArrivalPassengersOutCompleteAndReward()
    {
        Play(1);
        Drive("TempPark");
        Program.Wait(8.1f);
        Drive("Destination");
        Assert.Equal(1, GameManager.instance.Win);
        var timer = States.timer.text;
        // Win 1 holds the timer; three seconds on, the complete panel is up with a video ad, cash
        // is 0 plus 400 and level 1 is passed.
        var printed = Printed(() => Program.Wait(3));
        Assert.Equal(timer, States.timer.text);
        Assert.Equal("panel_LevelComplete", Panels());
        Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelPassed"));
        Assert.Equal(1, GameManager.instance.level_Selected);
        Assert.Contains("Ad: video", printed);
    }

    [Fact]
    public void LevelComplete_UnlocksOnlyTheNewestAndNotPastFifteen()
    {
        // Completing an already passed level does not raise LevelPassed but still pays 400.
        PlayerPrefs.SetInt("LevelPassed", 2);
        Play(2);
        Click("GameStates.Func_LevelComplete");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelPassed"));
        Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
        // With the "level" key at 3 completion unlocks 3; at 16 the count stays capped at 15.
        PlayerPrefs.SetInt("level", 3);
        Click("GameStates.Func_LevelComplete");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelPassed"));
        PlayerPrefs.SetInt("LevelPassed", 15);
        PlayerPrefs.SetInt("level", 16);
        Click("GameStates.Func_LevelComplete");
        Assert.Equal(15, PlayerPrefs.GetInt("LevelPassed"));
    }

    [Fact]
    public void Job19_NextRestartAndMainMenu()
    {
        Play(2);
        // Next from level 2 saves level 3, loads its objects and shows the objective again.
        Click("GameStates.Func_Next");
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.NotNull(Active("LevelObject3"));
        Assert.Equal("panel_Objective", Panels());
        int loads = Scenes.loads;
        // Restart reloads once more into the same level; Main Menu leaves time running at 1.
        Click("GameStates.Func_Restart");
        Assert.Equal(loads + 1, Scenes.loads);
        Assert.NotNull(Active("LevelObject3"));
        Click("GameStates.Func_MainMenu");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job20_HouseAdsCycleThroughThreeSets()
    {
        Play(1);
        var states = States;
        // Each step waits the given seconds, then all four panels must show only the given ad set:
        // 0 at start, 1 after 12, 2 after 22, back to 0 after 32.
        foreach (var (wait, shown) in new[] { (0f, 0), (12f, 1), (10f, 2), (10f, 0) })
        {
            Program.Wait(wait);
            foreach (var ads in new[] { states.AdsPause, states.AdsFail, states.AdsComplete, states.AdsSetting })
                for (int i = 0; i < 3; i++) Assert.Equal(i == shown, ads[i].activeSelf);
        }
    }
}
