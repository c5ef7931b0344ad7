/*
 * Runs the main menu: panel navigation by buttons and Escape, music and sound settings, steering
 * mode choice, store links and quit. Start applies the saved sound switch, volumes and coin total,
 * and shows a bottom banner. It also copies "LevelPassed" into
 * GameManager.instance.level_Selected, the value LockLevel later uses to pick which child to
 * activate. The slider methods preview volumes live, and Func_music and Func_sound save them to
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject panel_MainMenu;
    public GameObject panel_LevelSelection;
    public GameObject panel_VehicleSelection;
    public GameObject panel_Quit;
    public GameObject panel_Settings;
    public GameObject[] AdsLevelSelection;
    public GameObject[] AdsVehicleSelection;
    public GameObject[] AdsSetting;
    public GameObject[] AdsSettingBanner;
    public GameObject[] AdsQuite;
    /// <summary>
    /// Func_music and Func_ResetSettings use indices 0 and 1, so at least two traffic vehicles are
    /// needed.
    /// </summary>
    public GameObject[] trafficCars;
    public AudioSource ButtonSound;
    public AudioSource bgSound;
    public Slider Slider_Music;
    public Slider Slider_Sound;
    public Text totalCoins;
    public Text totalCoinsSetting;
    int count;
    float AdTimer = 31f;
    // Use this for initialization
    void Start()
    {


        
        // Only values 0 and 1 change the listener; other values keep its current volume.
        if (GameManager.instance.sound == 0)
        {
            AudioListener.volume = 0;
        }
        if (GameManager.instance.sound == 1)
        {
            AudioListener.volume = 1;
        }
		// Seeds level_Selected with the count of passed levels. Func_LevelComplete in the level
		// updates it when a new level is unlocked.
		GameManager.instance.level_Selected = PlayerPrefs.GetInt("LevelPassed");
        // The default of 1 means full volume on first launch, when no value is saved.
        Slider_Music.value = PlayerPrefs.GetFloat("music", 1f);
        Slider_Sound.value = PlayerPrefs.GetFloat("sound", 1f);

        bgSound.volume = Slider_Music.value;
        ButtonSound.volume = Slider_Sound.value;

        // Both coin labels show the same saved "Cash", which Func_LevelComplete in the level
        // raises by 400.
        totalCoins.text = PlayerPrefs.GetInt("Cash").ToString();
        totalCoinsSetting.text = PlayerPrefs.GetInt("Cash").ToString();

        AdsManager.Instance.ShowBannerAtBottom();
    }

    // Update is called once per frame
    void Update()
    {
        // The else-if chain handles one Escape step per press. From the main menu it opens the
        // quit panel, and from quit, level selection, settings or vehicle selection it returns to
        // the main menu.
        if (Input.GetKeyDown(KeyCode.Escape) && panel_MainMenu.activeSelf && !panel_Settings.activeSelf)
        {
            ButtonSound.Play();
            panel_MainMenu.SetActive(false);
            panel_Quit.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_Quit.activeSelf)
        {
            ButtonSound.Play();
            panel_Quit.SetActive(false);
            panel_MainMenu.SetActive(true);
            // An ad is shown only when leaving the quit panel through Escape, not through btn_NO.
            AdsManager.Instance.ShowUnityAdmob();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_LevelSelection.activeSelf)
        {
            ButtonSound.Play();
            panel_LevelSelection.SetActive(false);
            panel_MainMenu.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_Settings.activeSelf)
        {
            ButtonSound.Play();
            panel_Settings.SetActive(false);
            panel_MainMenu.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_VehicleSelection.activeSelf)
        {
            ButtonSound.Play();
            panel_VehicleSelection.SetActive(false);
            panel_MainMenu.SetActive(true);
        }



    }



    public void Play()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_VehicleSelection.SetActive(false);
        panel_Quit.SetActive(false);
        panel_LevelSelection.SetActive(true);
        count = 1;
    }


    /// <summary>
    /// Makes the same panel change as Play: both open level selection.
    /// </summary>
    public void Play_VehicleSelection()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_VehicleSelection.SetActive(false);
        panel_Quit.SetActive(false);
        panel_LevelSelection.SetActive(true);
        count = 1;
    }

    public void Back_LevelSelection()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(true);
        panel_VehicleSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(false);
        count = 0;

    }

    public void Back_VehicleSelection()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(true);
        panel_VehicleSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(false);
        count = 0;

    }

    public void btn_VehicleSelection()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_VehicleSelection.SetActive(true);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(false);
        count = 1;

    }


    public void Func_music()
    {
        trafficCars[0].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Music.value;
        trafficCars[1].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = Slider_Music.value;
        PlayerPrefs.SetFloat("music", Slider_Music.value);
        // The three writes to "music" run in order and the last wins. It stores trafficCars[1]'s
        // engine volume, which was just set to the slider value, so the saved value equals the
        // slider.
        PlayerPrefs.SetFloat("music", trafficCars[0].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume);
        PlayerPrefs.SetFloat("music", trafficCars[1].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume);
        print(PlayerPrefs.GetFloat("music"));
        bgSound.volume = Slider_Music.value;



    }

    public void Func_sound()
    {
        PlayerPrefs.SetFloat("sound", Slider_Sound.value);
        ButtonSound.volume = Slider_Sound.value;
    }

    public void Func_ResetSettings()
    {

        AudioListener.volume = 1f;
        // The click plays after the listener is set to full volume, so it is heard even if sound
        // was off.
        ButtonSound.Play();
        Slider_Music.value = 1f;
        Slider_Sound.value = 1f;
        // Resets the two menu traffic engines along with the sliders, and the last "music" write
        // below again stores their value of 1.
        trafficCars[0].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = 1f;
        trafficCars[1].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume = 1f;
        PlayerPrefs.SetFloat("music", Slider_Music.value);
        PlayerPrefs.SetFloat("sound", Slider_Sound.value);
        PlayerPrefs.SetFloat("music", trafficCars[0].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume);
        PlayerPrefs.SetFloat("music", trafficCars[1].GetComponent<RCC_CarControllerV3>().maxEngineSoundVolume);

        
    }



    public void btn_Settings()
    {
        ButtonSound.Play();
        panel_Settings.SetActive(true);
        panel_MainMenu.SetActive(false);
        count = 1;


    }

    public void btn_Settings_Apply()
    {
        ButtonSound.Play();
        panel_Settings.SetActive(false);
        panel_MainMenu.SetActive(true);
        count = 0;
    }

    //Select Controls
    public void btn_SelectControls(int controls)
    {
        if (controls == 1)
        {
            // 1 selects buttons (both flags off), 2 the steering wheel and 3 the accelerometer.
            // Other values leave the flags unchanged but still play the click.
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
        if (controls == 2)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
        }
        if (controls == 3)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
        ButtonSound.Play();
    }


    //Slider Setup



    public void Music_SLider()
    {
        // Preview only: nothing is saved until Func_music runs.
        bgSound.volume = Slider_Music.value;

    }

    public void Sound_SLider()
    {
        // Preview only; Func_sound saves the value.
        ButtonSound.volume = Slider_Sound.value;




    }

    //Exit Situation

    public void btn_NO()
    {
        // Closes the quit panel and returns to the main menu without the ad that the Escape path
        // shows.
        ButtonSound.Play();
        panel_MainMenu.SetActive(true);
        panel_VehicleSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(false);
        count = 0;
    }

    public void Exit_MainMenu()
    {
        ButtonSound.Play();
        // Opens the quit confirmation; btn_NO or Escape returns, and Exit quits.
        panel_MainMenu.SetActive(false);
        panel_VehicleSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(true);
        count = 0;
    }

    public void More_Games()
    {
        ButtonSound.Play();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Func_RateUS()
    {
		
        ButtonSound.Play();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.rendato.city.bus.simulator");
    }
    public void Func_GameAd(int game)
    {
        // The click sounds before the store page opens; values other than 1 to 3 only play the
        // click.
        ButtonSound.Play();
        if (game == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.valvadex.snow.bike.racing.games");
        }
        if (game == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.valvadex.crime.city.police.car.driving.carchase");
        }
        if (game == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.valvadex.train.offroadcargo.truck.racing.game");
        }
    }
    public void Exit()
    {
        ButtonSound.Play();
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }

}
