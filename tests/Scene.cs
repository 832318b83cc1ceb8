/*
 * Test base that rebuilds a scene's shared pieces on a freshly reset frame loop and then drives
 * it. Each derived test's construction resets the loop and sets every input axis to zero. It then
 * creates the inactive level-complete and game-over panels, a game manager wired to both, and a
 * fader over a transparent canvas group. The helpers create objects, trigger boxes and frozen
 * vehicles, set axes and advance time in fixed steps, so a test builds its objects first and then
 * calls Run.
 */
using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The frame loop and the scripts keep statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what a scene holds, on a fresh frame loop, and runs it.
public abstract class Scene
{
    private static readonly string[] Axes = { "Vertical", "Horizontal", "ExcvatorBody", "ExcvatorArm", "ExcvatorForeArm", "ExcvatorHand", "PalletHand", "DropConcrete" };
    protected readonly GameObject levelComplete, gameOver;
    protected readonly CanvasGroup fade;

    protected Scene()
    {
        Engine.Reset();
        // Without this, axis values would carry over from the previous test, because the input
        // manager keeps them statically.
        foreach (string axis in Axes)
            CrossPlatformInputManager.SetAxis(axis, 0);
        levelComplete = Off("LevelCompletePanel");
        gameOver = Off("GameOverPanel");
        var manager = Add<GameManager>("GameManager");
        manager.levelCompletePanel = levelComplete;
        manager.gameOverPanel = gameOver;
        fade = Add<CanvasGroup>("FadeCanvas");
        fade.alpha = 0;
        Add<Fader>("Fader").canvasGroup = fade;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component => Go(name, parent).AddComponent<T>();

    protected static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        return go;
    }

    protected static GameObject Off(string name, GameObject parent = null)
    {
        GameObject go = Go(name, parent);
        go.SetActive(false);
        return go;
    }

    // A trigger box of this size at the position.
    protected static GameObject Box(string name, Vector3 position, float size = 1, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = Go(name, parent, tag);
        go.transform.position = position;
        // The collider is a cube of edge size centred on the object, so Box(name, p, 2) spans one
        // unit either way from p.
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
        return go;
    }

    // A vehicle whose frozen body the level releases.
    protected static GameObject Car(string name)
    {
        GameObject car = Add<RCC_CarControllerV3>(name).gameObject;
        car.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
        return car;
    }

    protected static void Run(float seconds)
    {
        // Time moves only in whole 0.02-second steps and the count is rounded, so Run(2.1f) takes
        // 105 steps and Run(0.02f) takes one.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            Engine.Step(0.02f);
    }

    protected static void Axis(string name, float value) => CrossPlatformInputManager.SetAxis(name, value);

    protected static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // The console is restored in finally, so an act that throws still leaves output as it was,
        // and its exception then reaches the caller.
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
