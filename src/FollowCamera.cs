/*
 * Places the camera behind and above a target in each LateUpdate, or at one of the fixed views in
 * cameraSwitchView. In follow mode the yaw is smoothed toward the target's yaw and the pitch is
 * fixed to Angle. A raycast shortens the distance when geometry in lineOfSightMask is in the way.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

    public Transform target;
    public float smooth = 0.3f;
    public float distance = 5.0f;
    public float height = 1.0f;
    public float Angle = 20.0f;

    public Transform[] cameraSwitchView;
    private float yVelocity = 0.0f;
    private float xVelocity = 0.0f;
    /// <summary>
    /// 0 means follow mode; a value n from 1 to the view count selects cameraSwitchView[n - 1].
    /// </summary>
    private int Switch = 0;
    public LayerMask lineOfSightMask = 0;


    private Rigidbody rb;
    private float Speed;


    void LateUpdate()
    {
        if (Switch == 0)
        {
            //Smoothly follow the target's yaw (in degrees)
            float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
            float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
            //Make Euler
            transform.eulerAngles = new Vector3(Angle, yAngle, 0);
            Vector3 reverseDistance = transform.rotation * -Vector3.forward;

            // The ray starts at the target raised by height and runs backward from the camera's
            // facing direction.
            float finalDistance = AdjustLineOfSight(target.position + new Vector3(0, height, 0), reverseDistance);
            //Calculate position at the line-of-sight distance
            transform.position = target.position + new Vector3(0, height, 0) + reverseDistance * finalDistance;
        }
        else
        {
            transform.position = cameraSwitchView[Switch - 1].position;
            transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch - 1].rotation, Time.deltaTime * 5);
        }
    }

    public void CameraSwitch()
    {
        // With two views the cycle goes 0, 1, 2, then back to 0.
        Switch++;

        if (Switch > cameraSwitchView.Length)
        {
            Switch = 0;
        }
    }


    float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;

        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        {
            // A hit 3 units away with distance 5 puts the camera 3 units back instead of 5.
            return hit.distance;
        }
        else
        {
            return distance;
        }
    }


}
