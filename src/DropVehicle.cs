/*
 * Runs the concrete pour. When the car reaches this point it is stopped, frozen and snapped to
 * this transform, and two seconds later the fill bar and side camera appear. While the
 * DropConcrete axis is held, Update fills the bar and raises the concrete until the bar is full,
 * then fades and completes the level. The car root holding the controller and the rigidbody is two
 * levels above the entering collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class DropVehicle : MonoBehaviour
{
    public GameObject CarControls;
    public GameObject MixerControls;
    public GameObject SideCamera;
    public GameObject RccCamera;
    public GameObject ConcreteParticles;
    public GameObject FillImageParent;
    public GameObject Concrete;
    public Image FillImage;
    bool stopfilling;
    // Start is called before the first frame update
    void Start()
    {
        FillImage.fillAmount = 0.0f;
        stopfilling = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (CrossPlatformInputManager.GetAxis("DropConcrete") > 0)
        {
            if (!stopfilling)
            {
                ConcreteParticles.SetActive(true);
                // Each frame adds 0.005, so about 200 frames of holding fill the bar and lift the
                // concrete by about one unit. The rate follows the frame rate, not elapsed time.
                FillImage.fillAmount += 0.005f;
                Concrete.transform.position = new Vector3(Concrete.transform.position.x, Concrete.transform.position.y + 0.005f, Concrete.transform.position.z);
                if (FillImage.fillAmount >= 1.0f)
                {
                    Fader.Instance.FadeIn(1.0f).Pause(2.0f).FadeOut(1.0f);
                    // Stops further filling, so completion is started only once.
                    stopfilling = true;
                    StartCoroutine(delayInGameComplete());
                }
            }
        }
        else
        {
            ConcreteParticles.SetActive(false);
        }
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
            // Hides every child that has a MeshRenderer; children without one are skipped.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).GetComponent<MeshRenderer>())
                {
                    transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
                }
            }
            // The last child is also deactivated as a whole object.
            transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);
            other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = false;
            other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                                                RigidbodyConstraints.FreezeRotation;
            other.transform.parent.parent.transform.position = transform.position;
            other.transform.parent.parent.transform.rotation = transform.rotation;
            StartCoroutine(delayInPositioning(other));
        }
    }

    IEnumerator delayInPositioning(Collider other)
    {
        yield return new WaitForSeconds(2.0f);
        MixerControls.transform.GetChild(0).GetComponent<Image>().enabled = true;
        FillImageParent.SetActive(true);
        SideCamera.SetActive(true);
        RccCamera.SetActive(false);
    }


}
