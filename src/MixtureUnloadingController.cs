/*
 * Starts and stops unloading. startUnload turns on the cylinder's Animator, shows the mud and sets
 * this body's drag to 5. StopUnload undoes each change and leaves the drag at 0.05.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MixtureUnloadingController : MonoBehaviour
{
    public GameObject cylinder;

    public GameObject mud;

    public void startUnload()
    {
        cylinder.GetComponent<Animator>().enabled = true;
        mud.SetActive(true);
        transform.GetComponent<Rigidbody>().drag = 5;
    }

    public void StopUnload()
    {
        cylinder.GetComponent<Animator>().enabled = false;
        mud.SetActive(false);
        transform.GetComponent<Rigidbody>().drag = 0.05f;
    }
    
}
