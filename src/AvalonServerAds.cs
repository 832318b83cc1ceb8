/*
 * Downloads a cross-promotion XML feed chosen by platform and uses it to decide adsEnabling. Awake
 * sets adsEnabling to true and keeps one instance across scenes. The Start coroutine waits for the
 * download, reads the game count and then walks the game entries. When the advancing pickGame
 * counter equals an entry's id and that entry's bundleId contains this app's identifier, its
 * adsEnabled text sets the flag. A failed download only logs, leaving ads enabled.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class AvalonServerAds : MonoBehaviour {

    private static AvalonServerAds _instance = null;
    public bool adsEnabling;
    private int id;
    private string promoText;
    private string adsValue;
    public string crossPromoXMLUrlIOS = "http://ads.promo-server.example/Ads_iOS.xml";
    public string crossPromoXMLUrlWeb = "http://ads.promo-server.example/Ads_iOS.xml";
    public string crossPromoXMLUrlAndroid = "http://ads.promo-server.example/Ads_iOS.xml";
    /// <summary>
    /// Static, so the counter keeps its value across instances and is shared by every ProcessGames
    /// pass.
    /// </summary>
    public static double pickGame;
    /// <summary>
    /// Ceiling for pickGame. Stays 3 unless the feed supplies a count.
    /// </summary>
    private int countAds = 3;
 

    // Use this for initialization
    void Awake()
    {
        
        adsEnabling = true;


        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }

    public static AvalonServerAds Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<AvalonServerAds>();

                if (_instance && _instance.gameObject)
                    DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // Android and iPhone get their own URLs; every other platform uses the web URL.
        WWW www;
        if (Application.platform == RuntimePlatform.Android)
        {
            www = new WWW(crossPromoXMLUrlAndroid);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            www = new WWW(crossPromoXMLUrlIOS);
        }
        else { www = new WWW(crossPromoXMLUrlWeb); }
        yield return www;
        if (www.error == null)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities referenced by
            // the feed.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);

            XmlNodeList nodesCount = xmlDoc.SelectNodes("games/count");

            ProcessGamesCount(nodesCount);

            XmlNodeList nodes = xmlDoc.SelectNodes("games/game");

            ProcessGames(nodes);
        }
        else
        {
            Debug.Log("Zalrefen icon ERROR: " + www.error);
        }
    }

    private void ProcessGamesCount(XmlNodeList nodes)
    {
        // If several count nodes exist the last one wins. With none, countAds keeps its default,
        // and a non-numeric id attribute makes Convert.ToInt16 throw.
        foreach (XmlNode node in nodes)
        {
            countAds = System.Convert.ToInt16(node.Attributes.GetNamedItem("id").Value);
        }
    }

    private void ProcessGames(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            // pickGame grows by one per game node until it reaches countAds. From a start of 0
            // with countAds 3 and ids 1, 2, 3, each node is compared with its own position.
            if (pickGame < countAds)
            {
                pickGame = pickGame + 1;
            }

            Debug.Log("id : " + pickGame.ToString());
            if (pickGame == System.Convert.ToInt16(node.Attributes.GetNamedItem("id").Value))
            {
                promoText = node.SelectSingleNode("bundleId").InnerText;
                // Substring match, so a bundleId entry listing several identifiers can match this
                // app.
                if (promoText.Contains(Application.identifier))
                {
                    Debug.Log("Bundle Identifier matched");
                    adsValue = node.SelectSingleNode("adsEnabled").InnerText;
                    // Any adsEnabled text other than exactly "false" enables ads.
                    if (adsValue == "false")
                    {
                        adsEnabling = false;
                    }
                    else
                    {
                        adsEnabling = true;
                    }
                    // Stops at the first matching entry so later nodes cannot change the result.
                    return;
                }
                else
                {
                    Debug.Log("finding next game id");
                }

                Debug.Log("game not found so enablind default ads true");
                // A matching id with a different bundle resets the flag to true, and the search
                // continues with the next node.
                adsEnabling = true;
            }
        }
    }
}
