/*
 * Swaps a fixed rod for a drilling rod when drilling starts and swaps it back when drilling stops;
 * the two calls undo each other.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Random = UnityEngine.Random;

public class Drilling : MonoBehaviour
{
    public GameObject staticRod;
    public GameObject DrilRod;

    public void Startdrilling()
    {
        staticRod.SetActive(false);
        DrilRod.SetActive(true);
    }

    public void stopDrilling()
    {
        staticRod.SetActive(true);
        DrilRod.SetActive(false);
    }
}
