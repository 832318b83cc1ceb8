// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, log, web requests and
// the attributes that the scripts use. The host sets the input, screen and player settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    // The host sets the input for the next frame; Engine.Step clears keys and buttons after it.
    public static class Input
    {
        public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
        public static Vector3 mousePosition;

        public static bool GetKeyUp(KeyCode key) => KeysUp.Contains(key);
        public static bool GetMouseButtonDown(int button) => MouseButtonsDown.Contains(button);
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    // The host sets the player settings.
    public static class Application
    {
        public static string identifier = "";
        public static string productName = "";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Fetches an http(s) or file URL before the coroutine that yields it goes on.
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public readonly string text;
        public readonly string error;

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : client.GetStringAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    // Only named in aliases by the scripts.
    public class Random
    {
    }
}

namespace UnityEngine.Analytics
{
    public enum Gender
    {
        Male,
        Female,
        Unknown
    }

    // Stand-in for Unity Analytics: prints what is sent.
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("Analytics event: " + customEventName);
        public static void SetUserGender(Gender gender) => Debug.Log("Analytics user gender: " + gender);
        public static void SetUserBirthYear(int birthYear) => Debug.Log("Analytics user birth year: " + birthYear);
    }
}

namespace UnityEngine.Advertisements
{
    // Stand-in for Unity Ads: no ad is really shown; an ad is ready once initialised with a game id.
    public static class Advertisement
    {
        private static string gameId;

        public static bool isSupported => true;
        public static bool isInitialized => gameId != null;

        public static void Initialize(string gameId)
        {
            Advertisement.gameId = gameId;
            Debug.Log("Unity Ads initialised: " + gameId);
        }

        public static bool IsReady(string placementId) => !string.IsNullOrEmpty(gameId);
        public static void Show(string placementId) => Debug.Log("Unity Ads shows " + placementId);
    }
}
