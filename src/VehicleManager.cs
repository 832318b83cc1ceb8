/*
 * Activates one vehicle when the scene starts, chosen by testID in test mode or otherwise by
 * Preferences.Instance.Level. The 1-based CarId picks the vehicle, its camera child and which
 * control panel is shown.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class VehicleManager : MonoBehaviour
{
    public GameObject[] Cars;
    public GameObject VehicleCams;

    public bool test;
    public int testID;

    int CarId;
    
    public GameObject ExcavatorControls;
    public GameObject PalletControlls;
    public GameObject BuildozerControls;

    public GameObject Map;

    // Start is called before the first frame update
    void Start()
    {
        
        if (test)
        {
            CarId = testID;
        }
        else
        {
            CarId = Preferences.Instance.Level;
        }
        
        // CarId is 1-based, so Level 1 maps to Cars[0]; a value of 0, or one above the array
        // length, throws an exception.
        startVehicle(Cars[CarId-1]);
    }

    public void startVehicle(GameObject Vehicle)
    {
        // Camera children must be in the same order as Cars, because both are indexed with CarId -
        // 1.
        VehicleCams.transform.GetChild((CarId - 1)).gameObject.SetActive(true);
        Vehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
        Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Map.GetComponent<bl_MiniMap>().m_Target = Vehicle;
        Controls();
    }

    public void Controls()
    {
        // Only ids 1 to 3, 6 and 7 get an extra control panel; every other id shows none of these
        // panels.
        if (CarId == 1 || CarId == 2 || CarId == 3 )
        {
            ExcavatorControls.SetActive(true);
        }

        if (CarId == 6)
        {
            BuildozerControls.SetActive(true);
        }

        if (CarId == 7)
        {
            PalletControlls.SetActive(true);
        }
    }
}
