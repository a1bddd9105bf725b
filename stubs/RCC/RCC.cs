// Stand-in for the vehicle physics library (RCC): the car controller holds the inputs and settings
// the game writes and works out speed and brake light from them; it drives nothing. Gear, RPM needle
// and reversing stay what the host sets. The cameras and the waypoints are plain behaviours.
using System.Linq;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool mobileController;
    public float gasInput, brakeInput, handbrakeInput, steerInput, brakeLightInput;
    public float speed;
    public int currentGear;
    public float RPMNeedleRotation;
    public bool reversing, repairNow;
    public bool ABS, ASR, effectKapali;
    public float minEngineSoundPitch, maxEngineSoundPitch, minEngineSoundVolume, maxEngineSoundVolume;
    public float maxGearShiftingSoundVolume, maxCrashSoundVolume, maxWindSoundVolume, maxBrakeSoundVolume;
    public WheelCollider FrontLeftWheelCollider;

    void Awake()
    {
        FrontLeftWheelCollider = transform.children.Select(c => c.GetComponent<WheelCollider>()).FirstOrDefault(w => !(w is null));
    }

    void Update()
    {
        // km/h from the body's velocity in m/s.
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        brakeLightInput = brakeInput;
    }
}

public class RCCCarCamera : MonoBehaviour { }

public class RCCCamManager : MonoBehaviour
{
    public int cameraMode;

    public void ChangeCamera() => cameraMode = (cameraMode + 1) % 3;
}

public class RCCAIWaypointsContainer : MonoBehaviour { }
