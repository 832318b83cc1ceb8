/*
 * Sets up the level at start from Preferences.Instance.Level. Each level from 2 to 10 picks one
 * vehicle, makes it the minimap and camera target, turns on a controls panel and the joystick
 * images it needs, and activates the vehicle. Other level numbers leave everything as placed in
 * the scene. The TargetActivate overloads do the work of pointing the minimap and a camera at a
 * target: one uses the rcc camera and the other the follow camera with custom distances.
 */
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Cameras;

public class PlayerHandler : MonoBehaviour
{
    [Header("Other Objects")]
    public GameObject Maps;
    public GameObject followCam;
    public GameObject rcc_Camera;
    [Header("Controls")]
    public GameObject Controls;
    public GameObject ExcavatorControls;
    public GameObject ForklifterControls;
    public GameObject MixerControls;
    public GameObject CraneControls;
    [Header("Vehicles")]
    public GameObject excavatorDigg;
    public GameObject crane;
    public GameObject craneHook;
    public GameObject forkLifter;
    public GameObject MixerVehicle;
    public GameObject MixerExtension;
    [Header("Conrols")]
    public Image ExcavJoy1;
    public Image ExcavJoy2;
    public Image LifterJoy;
    public Image MixerJoy;
    public Image AccBtn;
    public Image brakeBtn;
    public Image LeftBtn;
    public Image RightBtn;

    // Start is called before the first frame update
    void Start()
    {
        if (Preferences.Instance.Level == 2)
        {
            // Passing false selects the rcc camera and anchors it to the vehicle.
            TargetActivate(excavatorDigg, false);
            ControlsActivate(Controls);
            ExcavJoy1.enabled = true;
            ExcavJoy2.enabled = true;
            excavatorDigg.SetActive(true);
        }
        else if (Preferences.Instance.Level == 3)
        {
            TargetActivate(forkLifter, false);
            ControlsActivate(Controls);
            LifterJoy.enabled = true;
            forkLifter.SetActive(true);
        }
        else if (Preferences.Instance.Level == 4)
        {
            // Crane levels target the hook, turn on CraneControls and hide the four car button
            // images.
            TargetActivate(craneHook, false);
            ControlsActivate(CraneControls);
            disableCarControls();
            crane.SetActive(true);
        }
        else if (Preferences.Instance.Level == 5)
        {
            // Level 5 enables the mixer without turning on MixerJoy; level 8 also enables
            // MixerJoy.
            TargetActivate(MixerVehicle, false);
            ControlsActivate(Controls);

            MixerVehicle.SetActive(true);

        }
        else if (Preferences.Instance.Level == 6)
        {
            // Levels 3, 6 and 9 set up the fork lifter the same way, and levels 4, 7 and 10 do the
            // same for the crane.
            TargetActivate(forkLifter, false);
            ControlsActivate(Controls);
            LifterJoy.enabled = true;
            forkLifter.SetActive(true);
        }
        else if (Preferences.Instance.Level == 7)
        {
            TargetActivate(craneHook, false);
            ControlsActivate(CraneControls);
            disableCarControls();
            crane.SetActive(true);
        }
        else if (Preferences.Instance.Level == 8)
        {
            TargetActivate(MixerVehicle, false);
            ControlsActivate(Controls);
            MixerJoy.enabled = true;
            MixerVehicle.SetActive(true);

        }
        else if (Preferences.Instance.Level == 9)
        {
            TargetActivate(forkLifter, false);
            ControlsActivate(Controls);
            LifterJoy.enabled = true;
            forkLifter.SetActive(true);
        }
        else if (Preferences.Instance.Level == 10)
        {
            TargetActivate(craneHook, false);
            ControlsActivate(CraneControls);
            disableCarControls();
            crane.SetActive(true);
        }
        
        
    }
    #region TargetActivator
    public void TargetActivate(GameObject Target, bool isFollowCam)
    {
        // canControl is set only when the target has an RCC_CarControllerV3, so a target without
        // one, such as the crane hook, passes through this branch.
        if (Target.GetComponent<RCC_CarControllerV3>())
        {
            Target.GetComponent<RCC_CarControllerV3>().canControl = true;
        }
        Maps.GetComponent<bl_MiniMap>().m_Target = Target;
        // true points the follow camera at the target; false sets the rcc camera's
        // CameraController anchor to it.
        if (isFollowCam)
        {
            followCam.SetActive(true);
            followCam.GetComponent<FollowCamera>().target = Target.transform;
        }
        else
        {
            rcc_Camera.SetActive(true);
            rcc_Camera.GetComponent<CameraController>().Anchor = Target.transform;
        }
    }
    public void TargetActivate(GameObject Target,float camDistance,float camHeight,float camAngle)
    {
        // Unlike the first overload, this one sets canControl without checking for a controller.
        // It also always uses the follow camera with the given distance, height and pitch.
        Target.GetComponent<RCC_CarControllerV3>().canControl = true;
        Maps.GetComponent<bl_MiniMap>().m_Target = Target;
        followCam.SetActive(true);
        followCam.GetComponent<FollowCamera>().target = Target.transform;
        followCam.GetComponent<FollowCamera>().distance = camDistance;
        followCam.GetComponent<FollowCamera>().height = camHeight;
        followCam.GetComponent<FollowCamera>().Angle = camAngle;
    }
    #endregion

    #region ControlsActivator
    public void ControlsActivate(GameObject Controls)
    {
        Controls.SetActive(true);
    }
    #endregion

    void disableCarControls()
    {
        // Hides the accelerator, brake and steering buttons by disabling each Image component.
        AccBtn.enabled = false;
        brakeBtn.enabled = false;
        LeftBtn.enabled = false;
        RightBtn.enabled = false;
    }
}
