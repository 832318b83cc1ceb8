/*
 * Places the carried roof when a Hand-tagged collider enters: the held roof is swapped for the
 * placed one, the screen fades, then the level completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropRoof : MonoBehaviour {


    public GameObject roofHand, dummyRoof;

    private void OnTriggerEnter(Collider other)
    {
        // Requiring roofHand to be active makes the drop fire once, because roofHand is
        // deactivated below.
        if (other.CompareTag("Hand") && roofHand.activeSelf)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            roofHand.SetActive(false);
            dummyRoof.SetActive(true);
            Fader.Instance.FadeIn(1f).Pause(2).FadeOut(1);
            StartCoroutine(delayInLevelComplete());
        }
    }

    IEnumerator delayInLevelComplete()
    {
        yield return new WaitForSeconds(2f);
        GameManager.Instance.LevelComplete();
    }
}
