/*
 * Counts rod placements across all instances through one static counter and completes the level
 * once two have been made.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectRods : MonoBehaviour
{
    public GameObject Actual;
    public static int countTotalTimes;
    void Start()
    {
        // Each instance's Start sets the shared count back to zero.
        countTotalTimes = 0;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Connect"))
        {
            countTotalTimes++;
            transform.parent.GetComponent<MeshRenderer>().enabled = false;
            Actual.SetActive(true);
            other.gameObject.SetActive(false);
            // Equality with 2 fires only once; later placements push the count past 2 and do not
            // fire again.
            if(countTotalTimes==2)
            {
                Fader.Instance.FadeIn(1.0f).Pause(2.0f).FadeOut(1.0f);
                StartCoroutine(delayLevelComplete());
            }
        }
    }
    IEnumerator delayLevelComplete()
    {
        yield return new WaitForSeconds(2.0f);
        GameManager.Instance.LevelComplete();
    }
}
