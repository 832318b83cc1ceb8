using UnityEngine;

public class ObjectRotator : MonoBehaviour
{

    public float RotationSpeedY;

    void Update()
    {
        // Spin the object around its local Z axis at RotationSpeedY degrees/second.
        transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * RotationSpeedY);
    }
}
