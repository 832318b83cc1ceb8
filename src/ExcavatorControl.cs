/*
 * Moves the four excavator joints from cross-platform input axes on every physics step and keeps
 * each joint inside its own min/max angle. FixedUpdate reads one axis per joint and converts it to
 * -1, 0 or 1. It compares the body's Y angle, or the X angle of each other joint, with that
 * joint's limits and then adds or subtracts an increment vector to its local Euler angles. The
 * hand's box collider is switched on five seconds after Start.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Cameras;
using Random = System.Random;

public class ExcavatorControl : MonoBehaviour
{
    [Header("Basic Excvator Controlls")]
    public Transform body;
    public Transform lBow;
    public Transform arm;
    public Transform hand;
    public float minBody;
    public float maxBody;
    public float minLBow;
    public float maxLBow;
    public float minArm;
    public float maxArm;
    public float minHand;
    public float maxHand;
    public int StateBody;
    public int StateLBow;
    public int StateArm;
    public int StateHand;
    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;
    private float angle;
    [Header("Vector Values Increment")]
    public Vector3 value;
    [Header("Vector Values Increment")]
    public Vector3 bodyvalue;
    /// <summary>
    /// Runs as a coroutine started in Start. The hand's BoxCollider keeps the state the scene gives
    /// it until five seconds have passed.
    /// </summary>
    private IEnumerator EnableCollider()
    {
        yield return new WaitForSeconds(5);
        hand.GetComponent<BoxCollider>().enabled = true;
    }

    void Start()
    {
        StartCoroutine(EnableCollider());
    }

    void FixedUpdate()
    {
        // The cast truncates toward zero, so only an axis pushed fully to 1 or -1 moves a joint. A
        // partial value such as 0.7 becomes 0, and no case matches.
        StateBody = (int) CrossPlatformInputManager.GetAxis("ExcvatorBody");
        StateLBow = (int) CrossPlatformInputManager.GetAxis("ExcvatorArm");
        StateArm = (int) CrossPlatformInputManager.GetAxis("ExcvatorForeArm");
        StateHand = (int) CrossPlatformInputManager.GetAxis("ExcvatorHand");
        switch (StateBody)
        {
            case 1:
                angle = body.transform.localEulerAngles.y;
                // Unity reports Euler angles from 0 to 360, so values above 180 are shifted to
                // negative ones before they are compared with signed limits. For example, 350
                // becomes -10, which can then be checked against a minBody such as -45.
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle < maxBody)
                {
                    // The limit is checked before the step, so the angle can pass maxBody by up to
                    // one increment. For example, at 29.5 with a limit of 30 and a Y step of 1, it
                    // reaches 30.5.
                    body.localEulerAngles += bodyvalue;
                }
                break;
            case -1:
                angle = body.transform.localEulerAngles.y;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle > minBody)
                {
                    body.localEulerAngles -= bodyvalue;
                }
                break;
        }

        // The boom, arm and hand all use the same increment vector, value, and each one tests its
        // X angle against its own limits.
        switch (StateLBow)
        {
            case 1:
                angle = lBow.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle < maxLBow)
                {
                    lBow.localEulerAngles += value;
                }
                break;
            case -1:
                angle = lBow.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle > minLBow)
                {
                    lBow.localEulerAngles -= value;
                }
                break;
        }
            
        switch (StateArm)
        {
            case 1:
                angle = arm.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle < maxArm)
                {
                    arm.localEulerAngles += value;
                }
                break;
            case -1:
                angle = arm.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle > minArm)
                {
                    arm.localEulerAngles -= value;
                }
                break;
        }

        switch (StateHand)
        {
            case 1:
                angle = hand.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle < maxHand)
                {
                    hand.localEulerAngles += value;
                }
                break;
            case -1:
                angle = hand.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle > minHand)
                {
                    hand.localEulerAngles -= value;
                }
                break;
        }
    }
}
