/*
 * Lets a Hand load sand once: the first entry shows the hand's child 0 as the load and hides this
 * area.
 */
using UnityEngine;

public class DigArea : MonoBehaviour
{
    /// <summary>
    /// Static, so DumpSand can read both flags and clear them after each dump.
    /// </summary>
    public static bool isFilled;
    public static bool hasSand;
    void Start()
    {
        isFilled = false;
        hasSand = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Hand"))
        {
            if (!hasSand)
            {
                hasSand = true;
                if (!isFilled)
                {
                    other.transform.GetChild(0).gameObject.SetActive(true);
                    isFilled = true;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
