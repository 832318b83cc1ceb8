/*
 * Holds the chosen level, 1 by default, on one scene object, which Instance finds with
 * FindObjectOfType on first use and caches.
 */
using UnityEngine;

public class Preferences : MonoBehaviour
{
    // The level that the player chose.
    public int Level = 1;

    private static Preferences _instance;

    public static Preferences Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<Preferences>();
            }

            return _instance;
        }
    }
}
