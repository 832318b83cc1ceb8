/*
 * Raises and lowers a lifter object on each physics step from two sources. One source is the
 * on-screen buttons, whose pointer-down and pointer-up handlers set moveUp and moveDown. The other
 * is the PalletHand input axis. Both sources act in the same step, so holding a button while
 * pushing the axis can move the lifter twice as far.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PalletJack : MonoBehaviour
{
    public GameObject lifter;

    /// <summary>
    /// Held-button flags: each is true from pointer-down until pointer-up and is read on every
    /// FixedUpdate.
    /// </summary>
    private bool moveUp;
    private bool moveDown;

    public int StateHand;
    public float moveSpeed = 2;

    public float minHand;
    public float maxHand;
    private float angle;

    void FixedUpdate()
    {
        // The cast keeps only full deflection; any value strictly between -1 and 1 truncates to 0
        // and leaves the lifter still.
        StateHand = (int) CrossPlatformInputManager.GetAxis("PalletHand");
        if (moveUp)
        {
            print("Lifter y: " + lifter.transform.position.y);
            // The buttons use fixed local limits of 2.2 and -0.2, separate from the
            // minHand/maxHand used by the axis.
            // Translate moves in local space at moveSpeed units per second. At 2 with a 0.02 s
            // step, that is 0.04 per tick.
            if (lifter.transform.localPosition.y < 2.2f)
                lifter.transform.Translate(Vector3.up * Time.deltaTime * moveSpeed);
        }
        
        if (moveDown)
        {
            print("Lifter y: " + lifter.transform.position.y);
            if (lifter.transform.localPosition.y > -0.2f)
                lifter.transform.Translate(Vector3.down * Time.deltaTime * moveSpeed);
        }

        
        switch (StateHand)
        {
            case 1:
                // The limit is checked before moving, so the lifter can pass maxHand by up to one
                // step of moveSpeed times the frame time.
                if (lifter.transform.localPosition.y >= maxHand)
                {
                    print("Case Up Return");
                    // This return leaves FixedUpdate, but the button movement above has already
                    // been applied in this step.
                    return;
                }
                lifter.transform.Translate(Vector3.up * Time.deltaTime * moveSpeed);
                print("Case Up");
                break;
            case -1:
                if (lifter.transform.localPosition.y <= minHand)
                {
                    print("Case Down Return");
                    return;
                }
                lifter.transform.Translate(Vector3.down * Time.deltaTime * moveSpeed);
                print("Case Down");
                break;
        }
    }

    public void UpPointerDown()
    {
        moveUp = true;
    }
    
    public void UpPointerUp()
    {
        moveUp = false;
    }

    public void DownPointerDown()
    {
        moveDown = true;
    }
    
    public void DownPointerUp()
    {
        moveDown = false;
    }
}
