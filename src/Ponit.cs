using UnityEngine;

public class Ponit : MonoBehaviour {


    public bool Assigned;

    // Use this for initialization
    void Start()
    {
        // Clears any value set in the Inspector when the scene starts.
        Assigned = false;
    }

    // Update is called once per frame
    void Update()
    {
    

    }

}
