/*
 * When the player enters, starts a fade. Two seconds later it turns off the concrete particles and
 * reports the level complete to GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompleteLevel : MonoBehaviour
{
    public GameObject concreteParticles;
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            Fader.Instance.FadeIn(1.0f).Pause(2.0f).FadeOut(1.0f);
            StartCoroutine(delayLevelComplete());
        }
    }

    IEnumerator delayLevelComplete()
    {
        yield return new WaitForSeconds(2.0f);
        concreteParticles.SetActive(false);
        GameManager.Instance.LevelComplete();
    }
}
