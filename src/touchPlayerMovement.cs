/*
 * Walks the player toward the point set in touchScript, and five seconds after each walk starts,
 * stops it and adds 1/total_Touch to a fill bar. At 0.9 a message replaces the dialog, the screen
 * fades and the level completes; otherwise the walk is ended so the next tap can be taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class touchPlayerMovement : MonoBehaviour {

    public float total_Touch;
    float counttouch;
    public Image fillBar;
    public GameObject ImageMessage, ImageDialog;
    bool GameComplete;

	// Use this for initialization
	void Start () {

        counttouch = 1;
        fillBar.fillAmount = 0;
        GameComplete = false;
    }
	
	// Update is called once per frame
	void Update () {
		if(touchScript.instance_touchScript.isWalk && !touchScript.instance_touchScript.reached)
        {
            transform.position = Vector3.MoveTowards(transform.position, touchScript.instance_touchScript.positionTogo, 1.2f * Time.deltaTime);
            transform.LookAt(touchScript.instance_touchScript.positionTogo);
            gameObject.GetComponent<Animator>().SetBool("isWalk", true);
            gameObject.GetComponent<Animator>().SetBool("isStand", false);
            // Scheduled once per walk, this fires after five seconds whether or not the target was
            // reached.
            if (!GameComplete)
            {
                GameComplete = true;
                Invoke("completeSurvey", 5f);
            }
        }
	}

    IEnumerator delayGameComplete()
    {
        ImageDialog.SetActive(false);
        ImageMessage.SetActive(true);
        yield return new WaitForSeconds(3f);
        Fader.Instance.FadeIn(1f).Pause(1).FadeOut(1);
        yield return new WaitForSeconds(1f);
        GameManager.Instance.LevelComplete();
    }

    void completeSurvey()
    {
        gameObject.GetComponent<Animator>().SetBool("isWalk", false);
        gameObject.GetComponent<Animator>().SetBool("isStand", true);
        fillBar.fillAmount += counttouch / total_Touch;
        // With total_Touch 5, each walk adds 0.2, so the fifth walk brings the bar to 1.0, past
        // 0.9.
        if (fillBar.fillAmount >= 0.9f)
        {
            GameComplete = true;
            StartCoroutine(delayGameComplete());
        }
        else
        {
            GameComplete = false;
            // Ends the walk so Update stops moving the player and touchScript accepts a new tap.
            touchScript.instance_touchScript.isWalk = false;
            touchScript.instance_touchScript.reached = true;
        }
    }
}
