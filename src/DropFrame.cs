/*
 * Places the frame carried on a Hand. It hides the hand's child 1, shows the actual frames and
 * turns off the blinker, then fades and completes the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropFrame : MonoBehaviour
{
    public GameObject blinkerObject;
    public GameObject ActualFrames;
    private bool isComplete;
    void Start()
    {
        isComplete = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Hand")&& !isComplete)
        {
            other.transform.GetChild(1).gameObject.SetActive(false);
            ActualFrames.SetActive(true);
            blinkerObject.SetActive(false);
            Fader.Instance.FadeIn(1.0f).Pause(2.0f).FadeOut(1.0f);
            StartCoroutine(delayInLevelComplete());
        }
    }

    IEnumerator delayInLevelComplete()
    {
        // Set before the first yield, so it takes effect during StartCoroutine itself and blocks
        // repeated entries at once.
        isComplete = true;
        yield return new WaitForSeconds(2.0f);
        GameManager.Instance.LevelComplete();
    }
}
