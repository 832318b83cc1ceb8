/*
 * Removes trigger objects tagged Garbage or Dust on contact and shows a matching effect: child 1
 * for garbage and child 0 for dust. Each effect is hidden again three seconds later.
 */
using UnityEngine;
using Random = System.Random;

public class RoadCleanerMechanism : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Garbage"))
        {
            Destroy(other.gameObject);
            PlayParticle();
        }

        if (other.CompareTag("Dust"))
        {
            Destroy(other.gameObject);
            PlayDustParticle();
        }
    }

    void PlayParticle()
    {
        transform.GetChild(1).gameObject.SetActive(true);
        // Invoke finds the method by its name, so renaming StopParticle without changing this
        // string leaves the effect switched on.
        Invoke("StopParticle",3f);
    }
    void StopParticle()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }
    void PlayDustParticle()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        Invoke("StopDustParticle",3f);
    }
    void StopDustParticle()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
