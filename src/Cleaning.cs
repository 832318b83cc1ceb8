/*
 * Switches a vehicle between cleaning and idle. StartCleaning shows the rotating rod and the dust
 * and raises the body's drag, and stopCleaning reverses each of these changes.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Random = UnityEngine.Random;

public class Cleaning : MonoBehaviour
{
    public GameObject staticRod;
    public GameObject RotRod;
    public GameObject Dust;

    public void StartCleaning()
    {
        staticRod.SetActive(false);
        RotRod.SetActive(true);
        // Higher drag slows the vehicle while it cleans; stopCleaning sets the drag back to 0.05.
        GetComponent<Rigidbody>().drag = 1.5f;
        Dust.SetActive(true);
    }

    public void stopCleaning()
    {
        staticRod.SetActive(true);
        RotRod.SetActive(false);
        GetComponent<Rigidbody>().drag = 0.05f;
        Dust.SetActive(false);
    }
}
