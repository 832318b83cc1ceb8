/*
 * Handles carrying rods. Entering a Rods object disables its collider and fades; two seconds later
 * it hides the rods, shows this object's child 0 as the carried load and enables the drop point.
 * Entering the RodsDrop trigger disables it and fades; two seconds later it shows the dropped rods
 * and completes the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickRods : MonoBehaviour
{
    public GameObject droppoint;
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Rods"))
        {
            other.GetComponent<BoxCollider>().enabled = false;
            Fader.Instance.FadeIn(1.0f).Pause(1.0f).FadeOut(1.0f);
            StartCoroutine(delayInRods(other));
        }
        if(other.CompareTag("RodsDrop"))
        {
            other.enabled = false;
            Fader.Instance.FadeIn(1.0f).Pause(1.0f).FadeOut(1.0f);
            StartCoroutine(delayInLevelcomplete(other));
            
        }
    }

    IEnumerator delayInLevelcomplete(Collider other)
    {
        yield return new WaitForSeconds(2.0f);
        other.gameObject.GetComponent<MeshRenderer>().enabled = false;
        // On the drop object, child 0 is shown and child 1 is hidden; this object's own child 0,
        // the carried load, is hidden.
        other.transform.GetChild(0).gameObject.SetActive(true);
        other.transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(false);
        GameManager.Instance.LevelComplete();
    }

    IEnumerator delayInRods(Collider other)
    {
        yield return new WaitForSeconds(2.0f);
        droppoint.SetActive(true);
        other.gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        
    }
}
