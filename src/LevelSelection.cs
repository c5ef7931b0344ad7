/*
 * Unlocks level buttons from saved progress and starts a chosen level by saving it to "level" and
 * loading the gameplay scene. It also switches menu panels and cameras.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelection : MonoBehaviour {

    public GameObject panel_MainMenu;
    public GameObject panel_LevelSelection;
    public GameObject panel_VehicleSelection;
    public GameObject Panel_loading;
    public GameObject vehicleSelCamera;
    public GameObject RCC_camera;
    public Button[] levelButtons;
    public Button[] Lock;
    public AudioSource buttonSound;
    public Text LevelLocked;

    void Start()
    {
        // Enables buttons 0 through LevelPassed, so with nothing passed only the first is playable
        // and with LevelPassed 2 the first three are. Both arrays need at least LevelPassed + 1
        // entries.
        for (int i = 0; i < PlayerPrefs.GetInt("LevelPassed") + 1; i++)
        {
            levelButtons[i].interactable = true;
            levelButtons[i].GetComponent<Animator>().enabled = true;
            Lock[i].interactable = false;
            Lock[i].GetComponent<Image>().enabled = false;
        }

    }
    void Update()
    {

    }

    public void func_LockButtonClick()
    {
        LevelLocked.enabled = true;
        LevelLocked.GetComponent<Animator>().enabled = true;
        // The string must match TextHide's name; the message is hidden one second later.
        Invoke("TextHide", 1);
    }
    void TextHide()
    {
        LevelLocked.enabled = false;
    }

    public void Func_LoadLevel(int level)
    {
        buttonSound.Play();

        panel_LevelSelection.SetActive(false);

        Panel_loading.SetActive(true);

        // Mutes the listener during loading; func_ContinueGame in the level sets it again.
        AudioListener.volume = 0;

        // Every pass writes the same value, so the saved "level" is simply the chosen level.
        for (int i = 0; i <= level; i++)
        {

            PlayerPrefs.SetInt("level", level);

        }

        SceneManager.LoadScene("Scene");
    }



    public void Back()
    {
        buttonSound.Play();
        panel_MainMenu.SetActive(true);
        panel_VehicleSelection.SetActive(false);
        Panel_loading.SetActive(false);
        panel_LevelSelection.SetActive(false);

    }



    public void Func_VehicleSelect()
    {
        buttonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_VehicleSelection.SetActive(false);
        Panel_loading.SetActive(false);
        panel_LevelSelection.SetActive(true);
        // Turns off the selection camera and turns on the RCC camera while showing level
        // selection.
        vehicleSelCamera.SetActive(false);
        RCC_camera.SetActive(true);
        




    }





}
