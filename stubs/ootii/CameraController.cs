// Stand-in for the ootii camera asset: the camera rig follows its Anchor.
using UnityEngine;

namespace com.ootii.Cameras
{
    public class CameraController : MonoBehaviour
    {
        public Transform Anchor;
    }
}
