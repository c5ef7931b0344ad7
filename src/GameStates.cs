/*
 * Runs one level's HUD: a 90-second countdown, pause and resume, the fail and complete panels, the
 * in-level settings and three rotating ad slots. Start opens the objective panel with
 * Time.timeScale at 0, and func_ContinueGame hides it and sets the scale to 1. The countdown and
 * the ad rotation both subtract Time.deltaTime, so they stay frozen until then and whenever a
 * panel stops time. Update handles Escape, rotates the ad slots, and while
 * GameManager.instance.Win is not 1 counts down and fails the level at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStates : MonoBehaviour {

    public GameObject[] Player;
    /// <summary>
    /// func_AdChange indexes each ad array from 0 to 2, so every one needs at least three entries,
    /// one per rotation phase.
    /// </summary>
    public GameObject[] AdsPause;
    public GameObject[] AdsComplete;
    public GameObject[] AdsFail;
    public GameObject[] AdsSetting;

    public GameObject panel_LevelFail;
    public GameObject panel_LevelComplete;
    public GameObject panel_Pause;
    public GameObject panel_Settings;
    public GameObject panel_Objective;
    public GameObject panel_Loading;
    public Slider Slider_Music;
    public Slider Slider_Sound;
    public Text timer;
    public Text totalCoinsSetting;
    public AudioSource buttonSound;
    public AudioSource bgSound;
    public bool timeIsStop;
    /// <summary>
    /// True while play is running. Escape pauses when it is true and resumes when it is false, and
    /// the pause and resume methods flip it.
    /// </summary>
    public bool isEscaped;

    float timeLeft;
    float crashSound;
    float AdTimer = 31f;
    RCC_Settings rccSettings;

    int levelCount = 1;
    void Start()
    {
        
        panel_Objective.SetActive(true);
        panel_Loading.SetActive(false);

        Time.timeScale = 0;
     
        Slider_Music.value = PlayerPrefs.GetFloat("music", 1f);
        Slider_Sound.value = PlayerPrefs.GetFloat("sound", 1f);

        bgSound.volume = Slider_Music.value;
        buttonSound.volume = Slider_Sound.value;

       
        // Walks the vehicles up to the selected one; vehicle n is Player[n - 1].
        for (int i = 0; i < GameManager.instance.vehicleSelected; i++)
        {

            Player[i].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Music.value;

        }

        totalCoinsSetting.text = PlayerPrefs.GetInt("Cash").ToString();
        isEscaped = true;
    }

    private void Awake()
    {
        // This is set in Awake so the full 90 seconds is in place before the first Update. Win is
        // cleared so a value left on the shared GameManager does not stop this countdown.
        timeLeft = 90;
        GameManager.instance.Win = 0;
    }

    // Update is called once per frame
    void Update()
    {
        escapePress();
        func_AdChange();
        if (GameManager.instance.Win != 1)
        {
            if (!timeIsStop)
            {
                timeLeft -= Time.deltaTime;
            }

            // Shows plain rounded seconds. UpdateLevelTimer overwrites this with minutes and
            // seconds whenever timeLeft is above zero, so this text only shows once time has run
            // out.
            timer.text = "" + Mathf.RoundToInt(timeLeft);
            UpdateLevelTimer(timeLeft);

            // Update keeps running at time scale 0 and timeLeft stays at or below zero, so this
            // call repeats every frame. Func_LevelFail's panel check keeps it to one effect.
            if (timeLeft <= 0)
            {
                Func_LevelFail();
            }
        }
    }

    void escapePress()
    {
        // Escape is ignored while the objective, fail, complete or settings panel is open. The
        // pause panel is not in the list, so Escape on it resumes.
        if (Input.GetKeyDown(KeyCode.Escape) && !panel_Objective.activeSelf && !panel_LevelFail.activeSelf && !panel_LevelComplete.activeSelf && !panel_Settings.activeSelf)
        {
            buttonSound.Play();
            if (isEscaped)
            {
                Func_Pause_Game();
            }
            else
            {

                Func_Resume_Game();
            }
        }
    }

    void func_AdChange()
    {
        AdTimer -= Time.deltaTime;
        // Counting down from 31, slot 0 shows from 31 to 20, slot 1 from 20 to 10 and slot 2 from
        // 10 to 0. For example, at 15 only index 1 of each array is active.
        if (AdTimer >= 20)
        {
            AdsPause[0].SetActive(true);
            AdsFail[0].SetActive(true);
            AdsComplete[0].SetActive(true);
            AdsSetting[0].SetActive(true);
            AdsPause[1].SetActive(false);
            AdsFail[1].SetActive(false);
            AdsComplete[1].SetActive(false);
            AdsPause[2].SetActive(false);
            AdsFail[2].SetActive(false);
            AdsComplete[2].SetActive(false);
            AdsSetting[1].SetActive(false);
            AdsSetting[2].SetActive(false);
        }
        if (AdTimer >= 10 && AdTimer < 20)
        {
            AdsPause[0].SetActive(false);
            AdsFail[0].SetActive(false);
            AdsComplete[0].SetActive(false);
            AdsSetting[0].SetActive(false);
            AdsPause[1].SetActive(true);
            AdsFail[1].SetActive(true);
            AdsComplete[1].SetActive(true);
            AdsSetting[1].SetActive(true);
            AdsPause[2].SetActive(false);
            AdsFail[2].SetActive(false);
            AdsComplete[2].SetActive(false);
            AdsSetting[2].SetActive(false);
        }
        if (AdTimer >= 0 && AdTimer < 10)
        {
            AdsPause[0].SetActive(false);
            AdsFail[0].SetActive(false);
            AdsComplete[0].SetActive(false);
            AdsSetting[0].SetActive(false);
            AdsPause[1].SetActive(false);
            AdsFail[1].SetActive(false);
            AdsComplete[1].SetActive(false);
            AdsSetting[1].SetActive(false);
            AdsPause[2].SetActive(true);
            AdsFail[2].SetActive(true);
            AdsComplete[2].SetActive(true);
            AdsSetting[2].SetActive(true);
        }
        if (AdTimer <= 0)
        {
            AdTimer = 31;
        }
    }

    //Timer Setup

    public void UpdateLevelTimer(float totalSeconds)
    {
        // Worked example: 89.6 gives minutes 1 and seconds round(29.6) = 30, shown as "1:30".
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);
	

        // Rounding can give 60. For example, 59.7 gives minutes 0 and seconds 60, which is carried
        // into "1:00".
        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }

        // Tests the field rather than the argument, so the formatted text stops once the countdown
        // reaches zero.
        if (timeLeft > 0)
        {

            timer.text = minutes.ToString("0") + ":" + seconds.ToString("00");


        }
		
	}
    public void Func_LevelFail()
    {
        // The panel's active state is the only guard, so the mute and interstitial happen once per
        // failure.
        if (!panel_LevelFail.activeSelf)
        {
           
            panel_LevelFail.SetActive(true);
			
            Time.timeScale = 0;
			
            AudioListener.volume = 0;
			
            AdsManager.Instance.ShowInterstitial();
        }
    }

    public void Func_LevelComplete()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;
		// Adds 400 to "Cash" on every call, whether or not a new level is unlocked.
		PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 400);


        // Unlocks only when the played "level" is the newest unlocked one and LevelPassed is at
        // most 14, so replays do not advance progress and the count stops at 15. For example,
        // LevelPassed 3 and level 4 make both LevelPassed and level_Selected 4.
        if (PlayerPrefs.GetInt("level") == (PlayerPrefs.GetInt("LevelPassed") + 1) && PlayerPrefs.GetInt("LevelPassed") <= 14) 
		{
			PlayerPrefs.SetInt("LevelPassed" , (PlayerPrefs.GetInt("LevelPassed") + levelCount));
			Debug.Log(PlayerPrefs.GetInt("LevelPassed"));
			GameManager.instance.level_Selected = PlayerPrefs.GetInt("LevelPassed");
			
		}
        AdsManager.Instance.ShowUnityAdd();

    }

    public void Func_GameAd(int game)
    {
        if (game == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.valvadex.crime.city.police.car.driving.carchase");
        }
        if (game == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.valvadex.snow.bike.racing.games");
        }
        if (game == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.valvadex.train.offroadcargo.truck.racing.game");
        }
    }

    public void func_ContinueGame()
    {
        // Only sound values 0 and 1 change the listener; any other value leaves the volume as it
        // was.
        if (GameManager.instance.sound == 0)
        {
            AudioListener.volume = 0;
        }
        if (GameManager.instance.sound == 1)
        {
            AudioListener.volume = 1;
        }

        buttonSound.Play();
        Time.timeScale = 1;
        panel_Objective.SetActive(false);


    }

    public void Func_Pause_Game()
    {
        buttonSound.Play();
        panel_Pause.SetActive(true);
        AudioListener.volume = 0;
        Time.timeScale = 0;
        isEscaped = false;
    }

    public void Func_Resume_Game()
    {
        buttonSound.Play();
        panel_Pause.SetActive(false);
        AudioListener.volume = 1;
        Time.timeScale = 1;
        isEscaped = true;
    }

    public void Func_MainMenu()
    {

        buttonSound.Play();

        // Time.timeScale is global and survives scene loads, so it is reset to 1 before leaving a
        // paused or finished level.
        Time.timeScale = 1;

        panel_Loading.SetActive(true);

        SceneManager.LoadScene("MainMenu");

    }

   public void Func_Next()
    {
        buttonSound.Play();
        Time.timeScale = 1;
        panel_Loading.SetActive(true);

        // Advances the saved "level" by one before reloading the gameplay scene.
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
        SceneManager.LoadScene("Scene");

    }



    public void Func_Restart()
    {
        buttonSound.Play();

        panel_Loading.SetActive(true);

        SceneManager.LoadScene("Scene");
    }

    public void btn_Settings()
    {
        buttonSound.Play();
        // Time stays frozen while settings are open, and btn_Settings_Apply restores scale 1.
        Time.timeScale = 0;
        panel_Settings.SetActive(true);
    }

    public void Func_music()
    {
        PlayerPrefs.SetFloat("music", Slider_Music.value);
        bgSound.volume = Slider_Music.value;

        

        // Engine volume follows the music slider here, covering every vehicle up to the selected
        // one.
        for (int i = 0; i < GameManager.instance.vehicleSelected; i++)
        {

            Player[i].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Music.value;
            
        }
        
    }


    public void Func_sound()
    {
        // Persists and applies only the button sound. Sound_SLider sets engine volume from this
        // slider live; this method does not.
        PlayerPrefs.SetFloat("sound", Slider_Sound.value);
        buttonSound.volume = Slider_Sound.value;
    }

    public void Func_ResetSettings()
    {

        // Restores full values for both sliders, both PlayerPrefs keys and the engine volume of
        // the looped vehicles.
        AudioListener.volume = 1f;
        buttonSound.Play();
        Slider_Music.value = 1f;
        Slider_Sound.value = 1f;

        PlayerPrefs.SetFloat("music", Slider_Music.value);
        PlayerPrefs.SetFloat("sound", Slider_Sound.value);

         for (int i = 0; i < GameManager.instance.vehicleSelected; i++)
        {

            Player[i].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = 1f;
            
        }

    }

    public void btn_Settings_Apply()
    {
        buttonSound.Play();
        Time.timeScale = 1;
        panel_Settings.SetActive(false);
    }

    public void btn_ButtonControls()
    {
        buttonSound.Play();
        // The two RCC_Settings flags choose the steering input: both false here, the steering
        // wheel alone in btn_SteeringControls and the accelerometer alone in btn_TiltControls.
        RCC_Settings.instance.useAccelerometerForSteering = false;
        RCC_Settings.instance.useSteeringWheelForSteering = false;

    }

    public void btn_SteeringControls()
    {
        buttonSound.Play();
        RCC_Settings.instance.useAccelerometerForSteering = false;
        RCC_Settings.instance.useSteeringWheelForSteering = true;
    }

    public void btn_TiltControls()
    {
        buttonSound.Play();
        RCC_Settings.instance.useAccelerometerForSteering = true;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
    }

    public void Music_SLider()
    {
        bgSound.volume = Slider_Music.value;

    }

    public void Sound_SLider()
    {
        // Live preview of the button sound, also pushed to the engine volume of the selected
        // vehicle below. Values of vehicleSelected outside 1 to 5 change no engine.
        buttonSound.volume = Slider_Sound.value;
        
		// Here vehicleSelected maps to Player index plus one, as in the loops above.
		if (GameManager.instance.vehicleSelected == 1)
        {

            Player[0].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Sound.value;

        }
        if (GameManager.instance.vehicleSelected == 2)
        {

            Player[1].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Sound.value;

        }
        if (GameManager.instance.vehicleSelected == 3)
        {

            Player[2].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Sound.value;

        }
        if (GameManager.instance.vehicleSelected == 4)
        {

            Player[3].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Sound.value;

        }
        if (GameManager.instance.vehicleSelected == 5)
        {

            Player[4].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Sound.value;

        }
    }
}
