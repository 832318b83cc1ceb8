/*
 * Rotates its object every frame about each ticked local axis by turnSpeed times direction
 * degrees.
 */
using UnityEngine;

public class WheelMover : MonoBehaviour {

    [Header("Select any of rotation axis")]
    public bool X;
    public bool Y;
    public bool Z;
    public float turnSpeed = 10f;
    /// <summary>
    /// Set to -1 to reverse the spin; any other value scales the speed.
    /// </summary>
    public float direction = 1;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        // The checks are independent, so ticking several axes applies several rotations each
        // frame.
        if (X)
        {
            this.transform.Rotate(turnSpeed * direction, 0f, 0f);
        }
        if (Y)
        {
            this.transform.Rotate(0f, turnSpeed * direction, 0f);
        }
        if (Z)
        {
            this.transform.Rotate(0f, 0f, turnSpeed * direction);
        }
    }
}
