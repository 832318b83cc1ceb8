/*
 * Ends the game through GameManager when an object with one of the listed vehicle or player tags
 * enters this trigger; other tags are ignored.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Random = UnityEngine.Random;

public class WaterTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Excavator") || other.CompareTag("Driller") || other.CompareTag("Loader") || other.CompareTag("Player") || other.CompareTag("Lifter") || other.CompareTag("Van"))
        {
        GameManager.Instance.GameOver();
       
        }
    }
}
