/*
 * When a Hand collider enters, removes this minimap marker and shows the hand's child 1 as the
 * carried frame. It then enables the drop point and hides this pickup.
 */
using UnityEngine;

public class DetectFrame : MonoBehaviour
{
    public GameObject droppoint;
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Hand"))
        {
            gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            other.transform.GetChild(1).gameObject.SetActive(true);
            droppoint.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
