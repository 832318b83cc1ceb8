using UnityEngine;

public class ObjectRotator : MonoBehaviour
{

    public float RotationSpeedY;

    void Update()
    {
        // Spin the object around its local Z axis at RotationSpeedY degrees/second.
        transform.Rotate(Vector3.forward * Time.deltaTime * RotationSpeedY);
    }
}
