/*
 * Ends a drive when the player's car reaches this point. It stops and freezes the car, removes the
 * minimap marker and hides this point's meshes, and after a fade it puts the car on this transform
 * and switches from the follow camera to the survey view. The collider tagged Player sits three
 * levels below the car root that holds the controller and the rigidbody.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarDroppoint : MonoBehaviour
{

    public GameObject[] meshes;
    public GameObject touchPlayer;
    public GameObject surveyScene;
    public GameObject followCam;
    public GameObject FillImage;
    public GameObject ImageDialog;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.transform.parent.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = false;
            other.transform.parent.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                                               RigidbodyConstraints.FreezeRotation;
            gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            disableMesh(false);
            // Turning off the trigger keeps a second entry from starting the sequence again.
            GetComponent<BoxCollider>().enabled = false;
            Fader.Instance.FadeIn(1.0f).Pause(1.0f).FadeOut(1.0f);
            StartCoroutine(delayInCar(other));
        }
    }

    IEnumerator delayInCar(Collider other)
    {
        // Two seconds is the 1-second fade-in plus the 1-second pause requested above.
        yield return new WaitForSeconds(2.0f);
        other.transform.parent.parent.parent.position = transform.position;
        other.transform.parent.parent.parent.rotation = transform.rotation;
        ImageDialog.SetActive(true);
        surveyScene.SetActive(true);
        followCam.SetActive(false);
        FillImage.SetActive(true);
        touchPlayer.SetActive(true);
    }

    public void disableMesh(bool enable)
    {
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].GetComponent<MeshRenderer>().enabled = enable;
        }

    }
}
