/*
 * When an object tagged Connect enters, hides that object and stops showing the roof blinker. It
 * then fades and reports the level complete after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectRoof : MonoBehaviour
{

    public GameObject RoofBlinker;
    public GameObject rccCamera;
    public GameObject Controls;
    public GameObject Level10;
    public GameObject CutSceneCam;
    public GameObject TimerImage;
    public GameObject Crane;
    public GameObject CraneControls;
    public GameObject Civilians;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Connect"))
        {
            other.gameObject.SetActive(false);
            RoofBlinker.GetComponent<MeshRenderer>().enabled = false;
            Fader.Instance.FadeIn(1.0f).Pause(2.0f).FadeOut(1.0f);
            StartCoroutine(delayGameComplete());
        }
    }

    IEnumerator delayGameComplete()
    {
        // Two seconds covers the 1-second fade-in and part of the 2-second pause requested above.
        yield return new WaitForSeconds(2.0f);
        GameManager.Instance.LevelComplete();
    }
}
