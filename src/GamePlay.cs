/*
 * Sets up a level scene from the saved level number and GameManager's chosen vehicle. Awake moves
 * the destination, parking, target-out and passenger markers to the current level's points and
 * caches the rain's AudioSource. Start then picks day or night lighting, may turn on rain, and
 * places and activates the chosen vehicle, pointing the minimap and RCCCamera at it. Update keeps
 * the rain volume equal to the music setting, using the source cached in Awake.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Choices 0 and 1 both use element 0, and choice n from 2 to 5 uses element n-1, so five
    /// vehicles are needed.
    /// </summary>
    public GameObject[] playerVehicle;
    /// <summary>
    /// This and each point array below is indexed by level minus 1, so each needs an entry for
    /// every playable level.
    /// </summary>
    public GameObject[] PlayerPos;
    public GameObject[] DestinationPoint;
    public GameObject[] TemporaryParkingPoint;
    public GameObject[] TargetOutPoint;
    public GameObject[] TargetOutPoint2;
    public GameObject[] TargetOutPoint3;
    public GameObject[] PassengersOutPoint;
    public GameObject[] PassengersInPoint;


    public GameObject MiniMap;
    /// <summary>
    /// Shared scene markers that Awake repositions onto the current level's points.
    /// </summary>
    public GameObject Destination;
    public GameObject TemporaryParking;
    public GameObject TargetOut;
    public GameObject TargetOut2;
    public GameObject TargetOut3;
    public GameObject PassengersOut;
    public GameObject PassengersIn;

    public GameObject Rain;
    public GameObject cameraLight;
    public Material SkyboxNight;
    AudioSource rainSound;




    // Start is called before the first frame update
    void Start()
    {

        // Black ambient light for night levels; the three-argument Vector4 has w 0, so the
        // converted Color's alpha is 0.
        Color ambientlightcolor = new Vector4(0f, 0f, 0f);
        // Night levels are 2, 3, 5, 6, 8, 10, 11, 12, 14 and 15; any other value, including an
        // unset key read as 0, gets day settings.
        if (PlayerPrefs.GetInt("level") == 2 || PlayerPrefs.GetInt("level") == 3 || PlayerPrefs.GetInt("level") == 5 || PlayerPrefs.GetInt("level") == 6 || PlayerPrefs.GetInt("level") == 8 || PlayerPrefs.GetInt("level") == 10 || PlayerPrefs.GetInt("level") == 11 || PlayerPrefs.GetInt("level") == 12 || PlayerPrefs.GetInt("level") == 14 || PlayerPrefs.GetInt("level") == 15)
        {
            foreach (GameObject v in playerVehicle)
            {
                v.GetComponent<RCC_CarControllerV3>().highBeamHeadLightsOn = true;
            }
            RenderSettings.skybox = SkyboxNight;
            RenderSettings.ambientLight = ambientlightcolor;
            cameraLight.SetActive(true);
            // Integer Random.Range excludes its maximum, so Weather is 1 to 4 and rain comes on
            // for three of the four values.
            int Weather = UnityEngine.Random.Range(1, 5);
            if (Weather == 2 || Weather == 3 || Weather == 4)
            {
                Rain.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject v in playerVehicle)
            {
                v.GetComponent<RCC_CarControllerV3>().highBeamHeadLightsOn = false;
            }
            // Day levels switch rain and the camera light off whatever their state in the scene.
            Rain.SetActive(false);
            cameraLight.SetActive(false);
        }
        Func_vehicleApply();


    }
    void Awake()
    {
        // Switches RCC to its Mobile controller type for this scene.
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
        // Each pass overwrites the markers, so only the last, index level-1, counts: level 3 ends
        // on element 2. A level of 0 skips the loop and leaves markers where the scene put them; a
        // level above an array's length throws IndexOutOfRangeException.
        for (int i = 0; i <= PlayerPrefs.GetInt("level") - 1; i++)
        {
            Destination.transform.position = DestinationPoint[i].transform.position;
            TemporaryParking.transform.position = TemporaryParkingPoint[i].transform.position;
            TargetOut.transform.position = TargetOutPoint[i].transform.position;
            TargetOut2.transform.position = TargetOutPoint2[i].transform.position;
            TargetOut3.transform.position = TargetOutPoint3[i].transform.position;
            PassengersOut.transform.position = PassengersOutPoint[i].transform.position;
            // Passenger markers copy rotation as well; the others take position only.
            PassengersOut.transform.rotation = PassengersOutPoint[i].transform.rotation;
            PassengersIn.transform.position = PassengersInPoint[i].transform.position;
            PassengersIn.transform.rotation = PassengersInPoint[i].transform.rotation;
        }
        rainSound = Rain.GetComponent<AudioSource>();
    }
      




    void Update()
    {
        // Follows the music setting each frame; an unset key gives the music's default, 1.
        rainSound.volume = PlayerPrefs.GetFloat("music", 1f);
    }

    /// <summary>
    /// Places and activates the vehicle for GameManager.instance.vehicleSelected, then makes it the
    /// minimap target and RCCCamera's player car; a choice outside 0 to 5 places nothing. Each
    /// loop, like Awake's, leaves the vehicle at PlayerPos[level-1].
    /// </summary>
    void Func_vehicleApply()
    {

        if (GameManager.instance.vehicleSelected == 0)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("level") - 1; i++)
            {
                playerVehicle[0].transform.position = PlayerPos[i].transform.position;
                playerVehicle[0].transform.rotation = PlayerPos[i].transform.rotation;
            }
            playerVehicle[0].SetActive(true);
            MiniMap.GetComponent<bl_MiniMap>().m_Target = playerVehicle[0];
            // GameObject.Find only finds active objects, so an active object named RCCCamera must
            // exist.
            GameObject.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar = playerVehicle[0].transform;
        }
        // Choice 1 repeats choice 0's branch, using playerVehicle[0].
        if (GameManager.instance.vehicleSelected == 1)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("level") - 1; i++)
            {
                playerVehicle[0].transform.position = PlayerPos[i].transform.position;
                playerVehicle[0].transform.rotation = PlayerPos[i].transform.rotation;
            }
            playerVehicle[0].SetActive(true);
            MiniMap.GetComponent<bl_MiniMap>().m_Target = playerVehicle[0];
            GameObject.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar = playerVehicle[0].transform;
        }
        if (GameManager.instance.vehicleSelected == 2)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("level") - 1; i++)
            {
                playerVehicle[1].transform.position = PlayerPos[i].transform.position;
                playerVehicle[1].transform.rotation = PlayerPos[i].transform.rotation;
            }
            playerVehicle[1].SetActive(true);
            MiniMap.GetComponent<bl_MiniMap>().m_Target = playerVehicle[1];
            GameObject.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar = playerVehicle[1].transform;
        }
        if (GameManager.instance.vehicleSelected == 3)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("level") - 1; i++)
            {
                playerVehicle[2].transform.position = PlayerPos[i].transform.position;
                playerVehicle[2].transform.rotation = PlayerPos[i].transform.rotation;
            }
            playerVehicle[2].SetActive(true);
            MiniMap.GetComponent<bl_MiniMap>().m_Target = playerVehicle[2];
            GameObject.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar = playerVehicle[2].transform;
        }
        if (GameManager.instance.vehicleSelected == 4)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("level") - 1; i++)
            {
                playerVehicle[3].transform.position = PlayerPos[i].transform.position;
                playerVehicle[3].transform.rotation = PlayerPos[i].transform.rotation;
            }
            playerVehicle[3].SetActive(true);
            MiniMap.GetComponent<bl_MiniMap>().m_Target = playerVehicle[3];
            GameObject.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar = playerVehicle[3].transform;
        }
        if (GameManager.instance.vehicleSelected == 5)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("level") - 1; i++)
            {
                playerVehicle[4].transform.position = PlayerPos[i].transform.position;
                playerVehicle[4].transform.rotation = PlayerPos[i].transform.rotation;
            }
            playerVehicle[4].SetActive(true);
            MiniMap.GetComponent<bl_MiniMap>().m_Target = playerVehicle[4];
            GameObject.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar = playerVehicle[4].transform;
        }
    }
}
