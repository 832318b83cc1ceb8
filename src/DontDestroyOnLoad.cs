/*
 * Keeps only the first object with this component alive across scene loads, and later copies
 * destroy themselves.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

    static bool created = false;

    void Awake()
    {
        Debug.Log("Dont destroy : " + gameObject.name);
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
