using UnityEngine;

public class CrossPromo : MonoBehaviour
{
    public GameObject promoPanel;

    // The promo server's switch decides whether the cross promotion shows.
    public void showZalrefenAds()
    {
        if (AvalonServerAds.Instance.adsEnabling)
        {
            promoPanel.SetActive(true);
        }
    }
}
