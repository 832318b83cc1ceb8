/*
 * Runs the intro cutscene on start and then hands play to the walking worker. Later, when the
 * worker reaches this trigger, it moves control from the worker to the survey car. Start's
 * coroutine plays a timed sequence: two seconds, a 1.5-second cheer, five seconds idle and a fade.
 * The cutscene objects are then swapped for the worker, its car, the controls and the follow
 * camera. Both hand-overs retarget the shared FollowCamera through followCameraTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneControlsHandler : MonoBehaviour
{
    public GameObject cutSceneObject;
    public GameObject cutSceneDialog;
    public GameObject playerCutScene;
    public GameObject actualWorker;
    public GameObject playerControls;
    public GameObject CarDropPoint;
    public GameObject mapTarget;
    public GameObject canvasPlayer;
    public GameObject WorkerCar;
    public CanvasGroup canvasGroup;

    public GameObject[] meshBlink;

    public GameObject surveyCar;
    public GameObject followCamera;

    void Start()
    {
        canvasGroup.alpha = -1.0f;
        StartCoroutine(delayCutScene());
    }
    IEnumerator delayCutScene()
    {
        cutSceneObject.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        playerCutScene.GetComponent<Animator>().SetBool("Cheer", true);
        playerCutScene.GetComponent<Animator>().SetBool("Idle",false);
        cutSceneDialog.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        playerCutScene.GetComponent<Animator>().SetBool("Cheer", false);
        playerCutScene.GetComponent<Animator>().SetBool("Idle", true);
        yield return new WaitForSeconds(5.0f);
        Fader.Instance.FadeIn(1.0f).Pause(1.0f).FadeOut(1.0f);
        // Waits two seconds, the 1-second fade-in plus the 1-second pause just requested, before
        // swapping the objects.
        yield return new WaitForSeconds(2.0f);
        cutSceneDialog.SetActive(false);
        cutSceneObject.SetActive(false);
        actualWorker.SetActive(true);
        WorkerCar.SetActive(true);
        followCamera.SetActive(true);
        followCameraTarget(actualWorker.transform, 5.0f, 1.0f, 20.0f);
        playerControls.SetActive(true);
        canvasGroup.alpha = 1.0f;
        yield return new WaitForSeconds(1.0f);
        canvasPlayer.SetActive(true);
        // The player canvas appears one second after the controls and stays up for four seconds.
        yield return new WaitForSeconds(4.0f);
        canvasPlayer.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("HumanPlayer"))
        {
            gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            enableHumanMesh(false);
            // Stops HumanController input, so the worker neither moves nor walks during the fade.
            other.GetComponent<HumanController>().ActivatePlayer = false;
            Fader.Instance.FadeIn(1.0f).Pause(1.0f).FadeOut(1.0f);
            StartCoroutine(delayInFadeScreen(other));
        }
    }


    IEnumerator delayInFadeScreen(Collider other)
    {
        yield return new WaitForSeconds(1.5f);
        other.gameObject.SetActive(false);
        CarDropPoint.SetActive(true);
        // From here the minimap tracks the survey car instead of the worker.
        mapTarget.GetComponent<bl_MiniMap>().m_Target = surveyCar;
        surveyCar.GetComponent<RCC_CarControllerV3>().canControl = true;
        followCameraTarget(surveyCar.transform, 6.44f, 1.23f, 27.45f);

    }
    /// <summary>
    /// Sets the four FollowCamera fields that its LateUpdate reads. The worker uses 5, 1 and 20 for
    /// distance, height and pitch, and the survey car uses 6.44, 1.23 and 27.45.
    /// </summary>
    public void followCameraTarget(Transform target,float distance,float height,float angle)
    {
        followCamera.GetComponent<FollowCamera>().target = target;
        followCamera.GetComponent<FollowCamera>().distance = distance;
        followCamera.GetComponent<FollowCamera>().height = height;
        followCamera.GetComponent<FollowCamera>().Angle = angle;
    }

    public void enableHumanMesh(bool enable)
    {
        for (int i = 0; i < meshBlink.Length; i++)
        {
            meshBlink[i].GetComponent<SkinnedMeshRenderer>().enabled = enable;
        }
    }
}
