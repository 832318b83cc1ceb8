/*
 * Fades a full-screen CanvasGroup through a queue of timed steps. FadeIn (alpha to 1), Pause and
 * FadeOut (alpha to 0) each add one step and return the Fader, so calls chain. Update works only
 * on the front step until its seconds have passed. Instance finds the scene's Fader on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fader : MonoBehaviour
{
    // The full-screen group that covers the scene.
    public CanvasGroup canvasGroup;

    private static Fader _instance;

    // Each step takes the alpha to its value over its seconds; a pause (no value) holds it.
    private readonly Queue<KeyValuePair<float?, float>> steps = new Queue<KeyValuePair<float?, float>>();
    private float elapsed;

    public static Fader Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<Fader>();
            }

            return _instance;
        }
    }

    public Fader FadeIn(float seconds)
    {
        return Queue(1f, seconds);
    }

    public Fader Pause(float seconds)
    {
        return Queue(null, seconds);
    }

    public Fader FadeOut(float seconds)
    {
        return Queue(0f, seconds);
    }

    private Fader Queue(float? alpha, float seconds)
    {
        steps.Enqueue(new KeyValuePair<float?, float>(alpha, seconds));
        return this;
    }

    void Update()
    {
        if (steps.Count == 0)
            return;

        var step = steps.Peek();
        // Read before this frame's time is added, so the whole frame counts toward the remaining
        // gap.
        float left = step.Value - elapsed;
        elapsed += Time.deltaTime;
        if (step.Key.HasValue)
        {
            // Moving by deltaTime/left of the gap keeps the fade linear. For 0 to 1 over 1 s at
            // 0.02 s frames, the alpha gains 0.02, then 0.02/0.98 of 0.98, and so on; the last
            // frame snaps to the target.
            canvasGroup.alpha += (step.Key.Value - canvasGroup.alpha) * (Time.deltaTime >= left ? 1f : Time.deltaTime / left);
        }

        if (elapsed >= step.Value)
        {
            // Time beyond the step's seconds is dropped, and a zero-second step ends in its first
            // frame.
            steps.Dequeue();
            elapsed = 0;
        }
    }
}
