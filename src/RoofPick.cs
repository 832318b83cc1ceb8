/*
 * On a Hand-tagged touch, removes its minimap item, shows the held roof and the drop point, then
 * hides itself.
 */
using UnityEngine;

public class RoofPick : MonoBehaviour {

    public GameObject roofHand, dropPoint;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Hand"))
        {
            this.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            roofHand.SetActive(true);
            dropPoint.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
