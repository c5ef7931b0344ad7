// Stand-in for the outside vehicle-physics kit (car controller, camera and settings): the members
// the scripts call, holding their values. The car physics is not rebuilt; the host moves the car.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public float maxEngineSoundVolume = 1f;
    public bool highBeamHeadLightsOn;
}

public class RCC_Settings
{
    public enum ControllerType { Mobile }

    public static RCC_Settings instance;

    /// <summary>Makes the one settings object on first use.</summary>
    public static RCC_Settings Instance
    {
        get
        {
            if (instance == null) instance = new RCC_Settings();
            return instance;
        }
    }

    public ControllerType controllerType;
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, WHEEL, CINEMATIC }

    public Transform playerCar;
    public CameraMode cameraMode;

    public void ChangeCamera(CameraMode mode) { cameraMode = mode; }
}
