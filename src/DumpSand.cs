/*
 * Receives sand loads from DigArea. A Hand carrying sand plays the hand's dust particles for three
 * seconds. The fill bar then grows by a third, and DigArea's flags are cleared so another load can
 * be dug.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DumpSand : MonoBehaviour
{
    private GameObject sandDustParticles;
    public Image fillImage;
    public float totalDropPoints;
    public float count;
    // Start is called before the first frame update
    void Start()
    {
        fillImage.transform.parent.gameObject.SetActive(true);
        totalDropPoints = 0.0f;
        count = 0;
        fillImage.fillAmount = 0.0f;
    }
    void OnTriggerEnter(Collider other)
    {
        // Requiring the dust child to be inactive blocks a second dump while one is still playing.
        if (other.CompareTag("Hand")&& DigArea.hasSand && !other.transform.GetChild(1).gameObject.activeSelf)
        {
            sandDustParticles = other.transform.GetChild(1).gameObject;
            sandDustParticles.SetActive(true);
            StartCoroutine(delayInControls(other));
        }
    }

    IEnumerator delayInControls(Collider other)
    {
        yield return new WaitForSeconds(3.0f);
        sandDustParticles.SetActive(false);
        fillImage.fillAmount += 0.333333f;
        count++;
        DigArea.isFilled = false;
        other.transform.GetChild(0).gameObject.SetActive(false);
        DigArea.hasSand = false;
        // Three dumps give 0.999999, which is above 0.9, and complete the level; two dumps give
        // 0.666666 and do not.
        if (fillImage.fillAmount>0.9f)
        {
            StartCoroutine(delayGameComplete());
        }
    }

    IEnumerator delayGameComplete()
    {
        Fader.Instance.FadeIn(1.0f).Pause(1.0f).FadeOut(1.0f);
        yield return new WaitForSeconds(2.0f);
        GameManager.Instance.LevelComplete();
    }
}
