// Plays the host's part for the excavator level (level 2): builds in code what its scene holds,
// with the project's own classes wired as the scene wires them, then digs and dumps three loads of
// sand by setting the excavator's joysticks, and prints what happens.
using System;
using System.IO;
using com.ootii.Cameras;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// The player settings.
Application.identifier = "com.example.construction";
Application.productName = "Construction Builder";

// The ad SDK, its CrossPromo prefab and the promo server's switch, read from the stand-in data.
var server = Create("AvalonServerAds").AddComponent<AvalonServerAds>();
server.crossPromoXMLUrlWeb = new Uri(Path.Combine(AppContext.BaseDirectory, "Ads.xml")).AbsoluteUri;
GameObject promoPrefab = Create("CrossPromo");
promoPrefab.AddComponent<CrossPromo>().promoPanel = Create("PromoPanel", promoPrefab, false);
var sdk = Create("AvalonSdk").AddComponent<AvalonSdk>();
sdk.CrossPromo = promoPrefab;
sdk.adSequences = new[] { new AdSequence { adSequence = new[] { AdNetwork.ADMOBINTERSTITIAL, AdNetwork.AVALONINTERSTITIAL }, failOver = AdNetwork.UNITYADS } };
sdk.gpIronSourceID = "example-ironsource-key";
sdk.gpAdmobBannerID = "example-banner-unit";
sdk.gpAdmobInterstitialID = "example-interstitial-unit";
sdk.gpUnityAdsID = "example-unity-game";

// The fade and the level's end panels.
var fade = Create("FadeCanvas").AddComponent<CanvasGroup>();
fade.alpha = 0;
Create("Fader").AddComponent<Fader>().canvasGroup = fade;
var gameManager = Create("GameManager").AddComponent<GameManager>();
gameManager.levelCompletePanel = Create("LevelCompletePanel", null, false);
gameManager.gameOverPanel = Create("GameOverPanel", null, false);

// The level menu's choice.
Create("Preferences").AddComponent<Preferences>().Level = 2;

// The excavator: body, boom, arm and the bucket (tag Hand: child 0 the sand, child 1 the dust).
GameObject excavatorObject = Create("Excavator", null, false);
var excavator = excavatorObject.AddComponent<ExcavatorControl>();
excavator.body = Create("Body", excavatorObject).transform;
excavator.lBow = Create("Boom", excavator.body.gameObject).transform;
excavator.lBow.localPosition = new Vector3(0, 2, 0);
excavator.arm = Create("Arm", excavator.lBow.gameObject).transform;
excavator.arm.localPosition = new Vector3(0, 0, 4);
GameObject bucket = Create("Bucket", excavator.arm.gameObject);
bucket.tag = "Hand";
bucket.transform.localPosition = new Vector3(0, 0, 3);
bucket.AddComponent<BoxCollider>().enabled = false;
Create("Sand", bucket, false);
Create("SandDust", bucket, false);
excavator.hand = bucket.transform;
excavator.bodyvalue = new Vector3(0, 1, 0);
excavator.value = new Vector3(1, 0, 0);
(excavator.minBody, excavator.maxBody, excavator.minLBow, excavator.maxLBow) = (-90, 90, -10, 30);
(excavator.minArm, excavator.maxArm, excavator.minHand, excavator.maxHand) = (-20, 40, -30, 30);

// The player's camera, minimap and controls, which PlayerHandler switches on for the level.
var player = Create("PlayerHandler").AddComponent<PlayerHandler>();
player.Maps = Create("MiniMap");
player.Maps.AddComponent<bl_MiniMap>();
player.rcc_Camera = Create("RccCamera", null, false);
player.rcc_Camera.AddComponent<CameraController>();
player.Controls = Create("Controls", null, false);
player.ExcavJoy1 = Create("ExcavatorJoystick1", player.Controls).AddComponent<Image>();
player.ExcavJoy2 = Create("ExcavatorJoystick2", player.Controls).AddComponent<Image>();
player.excavatorDigg = excavatorObject;

// Three heaps of sand in front of the excavator, and the truck on its right.
for (int i = 0; i < 3; i++)
{
    GameObject heap = Create("SandHeap");
    heap.transform.position = new Vector3(0, 0, 7);
    heap.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
    heap.AddComponent<DigArea>();
}
GameObject truck = Create("Truck");
truck.transform.position = new Vector3(7, 2, 0);
truck.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
var dump = truck.AddComponent<DumpSand>();
dump.fillImage = Create("Fill", Create("FillBar", null, false)).AddComponent<Image>();

float shownFill = 0, shownAlpha = 0;
bool shownComplete = false;

Run(0.04f);
Console.WriteLine("Promo server switch: ads " + (server.adsEnabling ? "enabled" : "disabled"));
Console.WriteLine("Level " + Preferences.Instance.Level + ": the excavator is " + (excavatorObject.activeSelf ? "on" : "off"));
Run(5.1f);
for (int load = 1; load <= 3; load++)
{
    Console.WriteLine("Load " + load + ": lower the boom into the sand, raise it, swing to the truck");
    Hold("ExcvatorArm", 1, 0.4f);
    Hold("ExcvatorArm", -1, 0.4f);
    Hold("ExcvatorBody", 1, 1.9f);
    Run(3.1f);
    Hold("ExcvatorBody", -1, 1.9f);
}
Run(3);
return gameManager.levelCompletePanel.activeSelf ? 0 : 1;

static GameObject Create(string name, GameObject parent = null, bool active = true)
{
    var go = new GameObject(name);
    go.transform.SetParent(parent?.transform);
    go.SetActive(active);
    return go;
}

void Hold(string axis, float value, float seconds)
{
    CrossPlatformInputManager.SetAxis(axis, value);
    Run(seconds);
    CrossPlatformInputManager.SetAxis(axis, 0);
}

// Steps the frame loop, printing each change of the truck's fill, the fade and the level's end.
void Run(float seconds)
{
    for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
    {
        Engine.Step(0.02f);
        if (dump.fillImage.fillAmount != shownFill)
            Console.WriteLine($"[{Time.time:F2} s] truck filled to {dump.fillImage.fillAmount:P0}");
        if (fade.alpha != shownAlpha && (fade.alpha == 1 || fade.alpha == 0))
            Console.WriteLine($"[{Time.time:F2} s] fade: screen " + (fade.alpha == 1 ? "dark" : "clear"));
        if (gameManager.levelCompletePanel.activeSelf && !shownComplete)
            Console.WriteLine($"[{Time.time:F2} s] level complete panel shown");
        (shownFill, shownAlpha, shownComplete) = (dump.fillImage.fillAmount, fade.alpha, gameManager.levelCompletePanel.activeSelf);
    }
}
