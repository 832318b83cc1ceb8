using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The crane's hook and the rods or frames it carries are moved as the crane's controls would move them.
public class LevelTests : Scene
{
    private static GameObject Mixer(out RCC_CarControllerV3 control)
    {
        GameObject mixer = Car("Mixer");
        control = mixer.GetComponent<RCC_CarControllerV3>();
        control.canControl = true;
        // The body box under the model is tagged Player; it is what the drop, finish and pour
        // triggers meet as the mixer drives forward.
        Box("Body", Vector3.zero, 1, "Player", Go("Model", mixer));
        return mixer;
    }

    private static void MoveTo(GameObject mover, GameObject place)
    {
        // Placed directly rather than driven, then one frame is run so any trigger entered has
        // fired.
        mover.transform.position = place.transform.position;
        Run(0.02f);
    }

    [Fact]
    public void GAME14_MixerPoursConcreteUntilTheBarIsFull()
    {
        // Drop point two units wide, five units ahead of the mixer on z.
        var drop = Box("DropPoint", new Vector3(0, 0, 5), 2).AddComponent<DropVehicle>();
        GameObject marker = Add<MeshRenderer>("Marker", drop.gameObject).gameObject, arrow = Go("Arrow", drop.gameObject);
        (drop.MixerControls, drop.SideCamera, drop.RccCamera) = (Go("MixerControls"), Off("SideCamera"), Go("RccCamera"));
        Add<Image>("PourButton", drop.MixerControls).enabled = false;
        (drop.ConcreteParticles, drop.FillImageParent, drop.Concrete) = (Off("ConcreteParticles"), Off("FillImageParent"), Go("Concrete"));
        drop.FillImage = Add<Image>("FillImage");
        GameObject mixer = Mixer(out RCC_CarControllerV3 control);
        Axis("Vertical", 1);
        // Driving forward for 0.5 s brings the mixer onto the drop point. The script then takes
        // control away, hides the marker and arrow, and leaves the mixer at z 5.
        Run(0.5f);
        Assert.False(control.canControl || marker.GetComponent<MeshRenderer>().enabled || arrow.activeSelf);
        Assert.Equal(5, mixer.transform.position.z, 3);
        // Two seconds later the fill bar, the side camera and the pour button are on.
        Run(2);
        Assert.True(drop.FillImageParent.activeSelf && drop.SideCamera.activeSelf && drop.MixerControls.GetComponentInChildren<Image>().enabled);
        Axis("DropConcrete", 1);
        // Pouring for 4.1 s fills the bar to 1 and lifts the concrete to y 1 within 0.01; two
        // seconds after that the level is complete.
        Run(4.1f);
        Assert.Equal(1, drop.FillImage.fillAmount);
        Assert.InRange(drop.Concrete.transform.position.y, 0.99f, 1.01f);
        Run(2);
        Assert.True(levelComplete.activeSelf);
    }

    [Fact]
    public void GAME15_Level8MixerPoursAlongTheRoad()
    {
        var drop = Box("DropPoint", new Vector3(0, 0, 5), 2).AddComponent<DropVehiclel8>();
        GameObject arrow = Go("Arrow", drop.gameObject);
        (drop.Forward, drop.BreakButton, drop.ConcreteParticles) = (Go("Forward"), Go("Break"), Off("ConcreteParticles"));
        (drop.SimpleCamera, drop.RccCamera, drop.MixtureExtension) = (Off("SimpleCamera"), Go("RccCamera"), Off("MixtureExtension"));
        drop.fillImage = Off("FillImage");
        Image bar = Add<Image>("Bar", drop.fillImage);
        for (int i = 0; i < 3; i++)
            Box("PourPoint", new Vector3(0, 0, 10 + 3 * i)).AddComponent<level8fillbar>().fillBar = bar;
        GameObject mixer = Mixer(out RCC_CarControllerV3 control);
        Axis("Vertical", 1);
        Run(0.4f);
        // Unlike DropVehicle, this drop point hides the arrow but leaves control on.
        Assert.False(arrow.activeSelf);
        Assert.True(control.canControl);
        Axis("Vertical", 0);
        Run(2);
        // With the axis at 0, two seconds later the mixer is at z 5, its rigidbody has no
        // constraints, and the bar, particles and extension are shown.
        Assert.Equal(5, mixer.transform.position.z, 3);
        Assert.Equal(RigidbodyConstraints.None, mixer.GetComponent<Rigidbody>().constraints);
        Assert.True(drop.fillImage.activeSelf && drop.ConcreteParticles.activeSelf && drop.MixtureExtension.activeSelf);
        Axis("Vertical", 1);
        Run(1.5f);
        // Driving on past the three pour points fills the shared bar to 0.3.
        Assert.Equal(0.3f, bar.fillAmount, 3);
    }

    [Fact]
    public void GAME16_FinishTriggerCompletesTheLevel()
    {
        var finish = Box("Finish", new Vector3(0, 0, 5)).AddComponent<CompleteLevel>();
        finish.concreteParticles = Go("ConcreteParticles");
        Mixer(out _);
        Axis("Vertical", 1);
        // Driving for 2.5 s reaches the finish at z 5, which stops the particles and completes the
        // level.
        Run(2.5f);
        Assert.False(finish.concreteParticles.activeSelf);
        Assert.True(levelComplete.activeSelf);
    }

    [Fact]
    public void GAME17_RodsCarriedToTheDropPoint()
    {
        GameObject hook = Box("Hook", new Vector3(0, 5, 0));
        GameObject carried = Off("CarriedRods", hook);
        GameObject drop = Box("RodsDrop", new Vector3(10, 0, 0), 1, "RodsDrop");
        drop.AddComponent<MeshRenderer>();
        GameObject placed = Off("PlacedRods", drop), marker = Go("Marker", drop);
        drop.SetActive(false);
        hook.AddComponent<PickRods>().droppoint = drop;
        GameObject rods = Box("Rods", Vector3.zero, 1, "Rods");
        // One frame first, so every script has started before any contact.
        Run(0.02f);
        MoveTo(hook, rods);
        // Touching the rods turns their collider off at once; the carry itself shows only after 2
        // s, when the drop point appears and the rods are hidden.
        Assert.False(rods.GetComponent<BoxCollider>().enabled);
        Run(2);
        Assert.True(drop.activeSelf && carried.activeSelf);
        Assert.False(rods.activeSelf);
        MoveTo(hook, drop);
        Run(2);
        // At the drop point the marker, its renderer and the carried rods go away, the placed rods
        // appear, and the level is complete.
        Assert.False(drop.GetComponent<MeshRenderer>().enabled || marker.activeSelf || carried.activeSelf);
        Assert.True(placed.activeSelf && levelComplete.activeSelf);
    }

    [Fact]
    public void GAME18_RodsJoinOnTheSecondConnection()
    {
        GameObject frame = Add<MeshRenderer>("RodFrame").gameObject;
        var detect = Box("Joint", Vector3.zero, 1, "Untagged", frame).AddComponent<DetectRods>();
        detect.Actual = Off("JoinedRods");
        GameObject first = Box("RodEnd", new Vector3(5, 0, 0), 1, "Connect"), second = Box("RodEnd", new Vector3(9, 0, 0), 1, "Connect");
        Run(0.02f);
        MoveTo(first, detect.gameObject);
        // The first rod end hides itself and the frame's renderer, and shows the joined rods; even
        // 2.1 s later the level is not complete.
        Assert.False(frame.GetComponent<MeshRenderer>().enabled || first.activeSelf);
        Assert.True(detect.Actual.activeSelf);
        Run(2.1f);
        Assert.False(levelComplete.activeSelf);
        // Only the second connection completes the level.
        MoveTo(second, detect.gameObject);
        Run(2);
        Assert.True(levelComplete.activeSelf);
    }

    [Fact]
    public void GAME19_RoofCarriedToItsPlace()
    {
        GameObject hook = Box("Hook", new Vector3(0, 5, 0), 1, "Hand");
        var pick = Box("Roof", Vector3.zero).AddComponent<RoofPick>();
        pick.gameObject.AddComponent<bl_MiniMapItem>();
        var drop = Box("RoofDrop", new Vector3(10, 0, 0)).AddComponent<DropRoof>();
        drop.gameObject.AddComponent<MeshRenderer>();
        drop.gameObject.SetActive(false);
        (pick.roofHand, pick.dropPoint) = (Off("CarriedRoof", hook), drop.gameObject);
        (drop.roofHand, drop.dummyRoof) = (pick.roofHand, Off("PlacedRoof"));
        Run(0.02f);
        MoveTo(hook, pick.gameObject);
        // Picking the roof removes its minimap item; the stub's Destroy takes it out of the
        // component list, so GetComponent gives null.
        Assert.Null(pick.GetComponent<bl_MiniMapItem>());
        Assert.True(pick.roofHand.activeSelf && drop.gameObject.activeSelf);
        Assert.False(pick.gameObject.activeSelf);
        string log = Printed(() =>
        {
            MoveTo(hook, drop.gameObject);
            Assert.False(drop.GetComponent<MeshRenderer>().enabled || pick.roofHand.activeSelf);
            Assert.True(drop.dummyRoof.activeSelf);
            // The hook leaves the drop point and comes back. The log then splits into exactly two
            // pieces, so "Level complete" was printed once and the second arrival did nothing.
            hook.transform.position = Vector3.zero;
            Run(0.02f);
            MoveTo(hook, drop.gameObject);
            Run(2);
        });
        Assert.True(levelComplete.activeSelf);
        // The level end leaves the fader at full alpha.
        Assert.Equal(1, fade.alpha);
        Assert.Equal(2, log.Split("Level complete").Length);
    }

    [Fact]
    public void GAME20_RoofJoins()
    {
        var detect = Box("RoofJoint", Vector3.zero).AddComponent<DetectRoof>();
        detect.RoofBlinker = Add<MeshRenderer>("RoofBlinker").gameObject;
        GameObject roof = Box("RoofEdge", new Vector3(5, 0, 0), 1, "Connect");
        Run(0.02f);
        MoveTo(roof, detect.gameObject);
        Assert.False(roof.activeSelf || detect.RoofBlinker.GetComponent<MeshRenderer>().enabled);
        Run(2);
        Assert.True(levelComplete.activeSelf);
    }

    [Fact]
    public void GAME21_FrameCarriedCompletesOnce()
    {
        GameObject hook = Box("Hook", new Vector3(0, 5, 0), 1, "Hand");
        Go("Cable", hook);
        GameObject carried = Off("CarriedFrame", hook);
        var detect = Box("Frame", Vector3.zero).AddComponent<DetectFrame>();
        detect.gameObject.AddComponent<bl_MiniMapItem>();
        var drop = Box("FrameDrop", new Vector3(10, 0, 0)).AddComponent<DropFrame>();
        drop.gameObject.SetActive(false);
        (detect.droppoint, drop.blinkerObject, drop.ActualFrames) = (drop.gameObject, Go("Blinker"), Off("PlacedFrames"));
        Run(0.02f);
        MoveTo(hook, detect.gameObject);
        Assert.True(carried.activeSelf && drop.gameObject.activeSelf);
        Assert.False(detect.gameObject.activeSelf);
        Run(0.02f);
        string log = Printed(() =>
        {
            MoveTo(hook, drop.gameObject);
            // The same leave-and-return as in GAME19 must not complete the frame level twice.
            hook.transform.position = Vector3.zero;
            Run(0.02f);
            MoveTo(hook, drop.gameObject);
            Run(2.1f);
        });
        Assert.False(carried.activeSelf || drop.blinkerObject.activeSelf);
        Assert.True(drop.ActualFrames.activeSelf && levelComplete.activeSelf);
        Assert.Equal(2, log.Split("Level complete").Length);
    }

    [Fact]
    public void GAME22_WoodFrameJoins()
    {
        var place = Box("WoodFramePlace", Vector3.zero).AddComponent<WoodFramePlacement>();
        place.gameObject.AddComponent<MeshRenderer>().enabled = false;
        place.Blinker = Go("Blinker");
        GameObject frame = Box("WoodFrame", new Vector3(5, 0, 0), 1, "Connect");
        Run(0.02f);
        MoveTo(frame, place.gameObject);
        Assert.True(place.GetComponent<MeshRenderer>().enabled);
        Assert.False(frame.activeSelf || place.Blinker.activeSelf);
        Run(2);
        Assert.True(levelComplete.activeSelf);
    }

    [Fact]
    public void GAME23_WaterEndsTheGameForVehiclesOnly()
    {
        GameObject water = Box("Water", Vector3.zero, 4);
        water.AddComponent<WaterTrigger>();
        // Only the tag differs: the worker, tagged HumanPlayer, must not end the game, while the
        // Excavator does.
        GameObject worker = Box("Worker", new Vector3(10, 0, 0), 1, "HumanPlayer"), excavator = Box("Excavator", new Vector3(-10, 0, 0), 1, "Excavator");
        Run(0.02f);
        MoveTo(worker, water);
        Assert.False(gameOver.activeSelf);
        MoveTo(excavator, water);
        Assert.True(gameOver.activeSelf);
    }

    [Fact]
    public void GAME24_FollowCameraFollowsBehindAndSwitchesViews()
    {
        GameObject car = Go("Car");
        // A 90° turn about y points the car's forward axis along +x, so behind it is −x.
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        var follow = Add<FollowCamera>("FollowCamera");
        follow.target = car.transform;
        GameObject view = Go("SideView");
        view.transform.position = new Vector3(5, 5, 5);
        follow.cameraSwitchView = new[] { view.transform };
        // The wall sits at x −2.35, halfway to the camera's resting x of −4.70, on layer 8.
        Box("Wall", new Vector3(-2.35f, 1.85f, 0)).layer = 8;
        Run(2);
        // With no layer in the line-of-sight mask, the wall is ignored and the camera settles at x
        // −4.70, y 2.71.
        Assert.Equal(-4.70f, follow.transform.position.x, 2);
        Assert.Equal(2.71f, follow.transform.position.y, 2);
        follow.lineOfSightMask = 1 << 8;
        Run(0.02f);
        // With layer 8 in the mask, the camera comes in to x −1.85, 0.5 nearer the car than the
        // wall's centre.
        Assert.Equal(-1.85f, follow.transform.position.x, 2);
        follow.CameraSwitch();
        Run(0.02f);
        // One switch puts the camera at the side view's z 5 within a frame; a second switch
        // returns it to following, at the same −1.85 as before.
        Assert.Equal(5, follow.transform.position.z);
        follow.CameraSwitch();
        Run(2);
        Assert.Equal(-1.85f, follow.transform.position.x, 2);
    }

    [Fact]
    public void GAME25_SpinnersTurn()
    {
        var rotator = Add<ObjectRotator>("Mixer drum");
        rotator.RotationSpeedY = 90;
        var wheel = Add<WheelMover>("Wheel");
        wheel.X = true;
        Run(0.1f);
        // 90 a second for 0.1 s gives 9°, which is read on local z.
        Assert.Equal(9, rotator.transform.localEulerAngles.z, 1);
        // The wheel has turned 50° about x in the same 0.1 s.
        Assert.Equal(50, wheel.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void GAME26_OnlyTheFirstCopyPersists()
    {
        var first = Add<DontDestroyOnLoad>("Music");
        var second = Add<DontDestroyOnLoad>("Music");
        Run(0.02f);
        // Both objects share the name Music; only the first survives start-up.
        Assert.True(first);
        Assert.False(second);
    }

    [Fact]
    public void GAME27_PointStartsUnassigned()
    {
        var point = Add<Ponit>("Point");
        point.Assigned = true;
        Run(0.02f);
        // Start-up clears Assigned even though it was set before the first frame.
        Assert.False(point.Assigned);
    }

    [Fact]
    public void GAME28_FaderChainsAndGameManagerShowsItsPanels()
    {
        Fader.Instance.FadeIn(1).Pause(2).FadeOut(1);
        Run(0.5f);
        // Fade in 1 s, pause 2 s, fade out 1 s: at 0.5 s alpha is 0.5; at 2.9 s, inside the pause,
        // it is 1; at 4.1 s, after the fade-out ends at 4 s, it is 0.
        Assert.Equal(0.5f, fade.alpha, 1);
        Run(2.4f);
        Assert.Equal(1, fade.alpha);
        Run(1.2f);
        Assert.Equal(0, fade.alpha);
        // Called directly, the manager turns each panel on at once, without running a frame.
        GameManager.Instance.LevelComplete();
        Assert.True(levelComplete.activeSelf);
        GameManager.Instance.GameOver();
        Assert.True(gameOver.activeSelf);
    }
}
