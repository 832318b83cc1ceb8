/*
 * Handles the mixer's arrival at the pour point. On entry it hides this point's meshes and last
 * child, and it leaves the car controllable but frozen. Two seconds later it shows the fill bar,
 * unfreezes the car and places it on this transform, and starts the concrete particles. It also
 * switches to the simple camera with the mixer extension and hides the forward and brake buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class DropVehiclel8 : MonoBehaviour
{
    public GameObject Forward;
    public GameObject BreakButton;
    public GameObject ConcreteParticles;
    public GameObject SimpleCamera;
    public GameObject RccCamera;
    public GameObject MixtureExtension;
    public GameObject fillImage;
    void Start()
    {
        // The fill bar image is child 0 of fillImage, and it starts empty.
        fillImage.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.0f;
    }

    IEnumerator delayInGameComplete()
    {
        yield return new WaitForSeconds(2.0f);
        GameManager.Instance.LevelComplete();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Fader.Instance.FadeIn(1.0f).Pause(2.0f).FadeOut(1.0f);
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).GetComponent<MeshRenderer>())
                {
                    transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
                }
            }
            transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);
            other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = true;
            // The freeze holds the car in place during the two-second wait, even though canControl
            // is true.
            other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                                                RigidbodyConstraints.FreezeRotation;
            StartCoroutine(delayPositioning(other));
        }
    }
    IEnumerator delayPositioning(Collider other)
    {
        yield return new WaitForSeconds(2.0f);
        fillImage.SetActive(true);
        // Clearing the constraints undoes the freeze set on entry.
        other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        other.transform.parent.parent.transform.position = transform.position;
        other.transform.parent.parent.transform.rotation = transform.rotation;

        ConcreteParticles.SetActive(true);
        SimpleCamera.SetActive(true);
        MixtureExtension.SetActive(true);
        RccCamera.SetActive(false);
        Forward.SetActive(false);
        BreakButton.SetActive(false);
    }

}
