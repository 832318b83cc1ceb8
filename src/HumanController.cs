/*
 * Moves the worker by its transform each frame from the cross-platform Vertical and Horizontal
 * axes while ActivatePlayer is set. It keeps the Animator's isWalk and isStand flags opposite.
 * Only the sign of each axis is used, so any forward input moves at moveSpeed units per second and
 * any turn input turns at rotateSpeed degrees per second.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class HumanController : MonoBehaviour
{
    private Rigidbody humanPlayer;
    public float moveSpeed;
    public float rotateSpeed;
    public bool ActivatePlayer;
    void Awake()
    {
        humanPlayer = gameObject.GetComponent<Rigidbody>();
    }
    void Update()
    {
        if(ActivatePlayer)
        {
            if (CrossPlatformInputManager.GetAxis("Vertical") > 0)
            {
                transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
                isWalk(true);
            }
            else if (CrossPlatformInputManager.GetAxis("Vertical") < 0)
            {
                transform.Translate(-Vector3.forward * moveSpeed * Time.deltaTime);
                isWalk(true);
            }
            else
            {
                isWalk(false);
            }

            // Turning is handled apart from moving, so the worker can turn in place.
            if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
            {
                transform.Rotate(Vector3.up, rotateSpeed * Time.deltaTime);
            }
            else if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
            {
                transform.Rotate(-Vector3.up, rotateSpeed * Time.deltaTime);
            }
        }
        else
        {
            // While inactive, the worker is held in the standing animation.
            isWalk(false);
        }
    }

    public void isWalk(bool walk)
    {
        if (walk)
        {
            
            gameObject.GetComponent<Animator>().SetBool("isWalk", true);
            gameObject.GetComponent<Animator>().SetBool("isStand", false);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("isWalk", false);
            gameObject.GetComponent<Animator>().SetBool("isStand", true);
        }
    }
}
