/*
 * Holds the tap target shared with touchPlayerMovement: a left click whose raycast hits a layer-9
 * object, made once the previous walk has ended, moves the particles there and starts a new walk.
 */
using UnityEngine;

public class touchScript : MonoBehaviour {

    public static  touchScript instance_touchScript;
    public GameObject particles;
    public Vector3 positionTogo;
    public bool reached;
    public bool isWalk;

    private void Awake()
    {
        // The last instance to wake becomes the one touchPlayerMovement reads.
        instance_touchScript = this;
    }
    // Use this for initialization
    void Start () {

        reached = true;
        isWalk = false;
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
        {
            Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit raycastHit;
            if (Physics.Raycast(raycast, out raycastHit))
            {
                // Checking reached stops the target from changing mid-walk.
                if (raycastHit.transform.gameObject.layer == 9 && reached)
                {
                    particles.transform.position = raycastHit.point;
                    positionTogo = particles.transform.position;
                    isWalk = true;
                    reached = false;
                }
            }
        }
    }
}
