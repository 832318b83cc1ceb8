// Stand-in for the RCC car controller asset: while canControl, it drives its transform forward by
// the Vertical axis and turns it by the Horizontal axis.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;

    void FixedUpdate()
    {
        if (!canControl)
            return;
        transform.Translate(Vector3.forward * CrossPlatformInputManager.GetAxis("Vertical") * 10f * Time.deltaTime);
        transform.Rotate(0f, CrossPlatformInputManager.GetAxis("Horizontal") * 45f * Time.deltaTime, 0f);
    }
}
