/*
 * When an object tagged Connect enters, hides it and shows this object's own mesh as the placed
 * frame. It then turns off the blinker, fades and completes the level two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodFramePlacement : MonoBehaviour
{
    public GameObject Blinker;
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Connect"))
        {
            other.gameObject.SetActive(false);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            Blinker.SetActive(false);
            Fader.Instance.FadeIn(1.0f).Pause(2.0f).FadeOut(1.0f);
            StartCoroutine(delayInLevelComplete());
        }
    }

    IEnumerator delayInLevelComplete()
    {
        yield return new WaitForSeconds(2.0f);
        GameManager.Instance.LevelComplete();
    }
}
