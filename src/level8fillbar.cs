using UnityEngine;
using UnityEngine.UI;

public class level8fillbar : MonoBehaviour
{
    public Image fillBar;
    // Start is called before the first frame update
    void Start()
    {
        fillBar.fillAmount = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Each Player entry adds a tenth, so ten entries fill the bar. Image clamps fillAmount
            // to 1.
            fillBar.fillAmount += 0.10f;
        }
    }
}
