/*
 * Tests for the vehicles' scripts, each building just the objects a script reads and driving it
 * through frames, axes or its button methods. Excavator builds the joint chain and its limits,
 * Hold presses an axis for a time and releases it, and Signed reads Euler angles back as signed
 * values. The player-handler test walks levels 2 to 10 and resets the loop on every pass. The
 * excavator tests check each joint's stops, then dig from heaps under the bucket and dump into a
 * truck that a 90-degree body turn brings the bucket over.
 */
using System.Linq;
using com.ootii.Cameras;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests : Scene
{
    // Boom, arm and bucket as the excavator's model holds them: the bucket is 7 ahead and 2 up.
    private static ExcavatorControl Excavator()
    {
        var excavator = Add<ExcavatorControl>("Excavator");
        // The chain runs Excavator, Body, Boom, Arm, so each part turns together with every part
        // above it.
        GameObject body = Go("Body", excavator.gameObject), boom = Go("Boom", body), arm = Go("Arm", boom);
        boom.transform.localPosition = new Vector3(0, 2, 0);
        arm.transform.localPosition = new Vector3(0, 0, 4);
        // Box sets the world position after parenting, so the bucket sits at (0, 2, 7) whatever
        // the offsets above it; its Sand and Dust children are later read as GetChild(0) and
        // GetChild(1).
        GameObject bucket = Box("Bucket", new Vector3(0, 2, 7), 1, "Hand", arm);
        bucket.GetComponent<BoxCollider>().enabled = false;
        Off("Sand", bucket);
        Off("Dust", bucket);
        excavator.body = body.transform;
        excavator.lBow = boom.transform;
        excavator.arm = arm.transform;
        excavator.hand = bucket.transform;
        excavator.bodyvalue = new Vector3(0, 1, 0);
        excavator.value = new Vector3(1, 0, 0);
        (excavator.minBody, excavator.maxBody, excavator.minLBow, excavator.maxLBow) = (-90, 90, -10, 30);
        (excavator.minArm, excavator.maxArm, excavator.minHand, excavator.maxHand) = (-20, 40, -30, 30);
        return excavator;
    }

    private static void Hold(string axis, float value, float seconds)
    {
        Axis(axis, value);
        Run(seconds);
        Axis(axis, 0);
    }

    /// <summary>
    /// Euler angles read back in 0 to 360, so a joint at -10 degrees shows 350 and this returns
    /// -10.
    /// </summary>
    private static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

    [Fact]
    public void GAME1_PlayerHandlerSwitchesOnTheChosenLevelsVehicle()
    {
        for (int level = 2; level <= 10; level++)
        {
            // Every level starts from a reset loop and builds its own handler, map, camera,
            // controls and vehicles.
            Engine.Reset();
            Add<Preferences>("Preferences").Level = level;
            var handler = Add<PlayerHandler>("PlayerHandler");
            var map = Add<bl_MiniMap>("Map");
            handler.Maps = map.gameObject;
            handler.rcc_Camera = Off("RccCamera");
            var camera = handler.rcc_Camera.AddComponent<CameraController>();
            GameObject[] controls = { handler.Controls = Off("Controls"), handler.CraneControls = Off("CraneControls") };
            GameObject[] vehicles = { handler.excavatorDigg = Off("Excavator"), handler.forkLifter = Off("ForkLifter"), handler.crane = Off("Crane"), handler.MixerVehicle = Off("Mixer") };
            handler.craneHook = Go("CraneHook", handler.crane);
            // Each public Image field of the handler gets its own image, so none of them is null
            // when the handler runs.
            foreach (var field in typeof(PlayerHandler).GetFields().Where(f => f.FieldType == typeof(Image)))
                field.SetValue(handler, Add<Image>(field.Name));
            Run(0.02f);
            // Maps the level to the expected vehicle: 2 is the excavator, 3, 6 and 9 the fork
            // lifter, 4, 7 and 10 the crane, 5 and 8 the mixer.
            int kind = level == 2 ? 0 : level % 3 == 0 ? 1 : level % 3 == 1 ? 2 : 3;
            // For the crane the map and camera follow its hook rather than the crane itself; it
            // alone uses the crane controls and has the accelerator button off.
            GameObject target = kind == 2 ? handler.craneHook : vehicles[kind];
            Assert.True(vehicles[kind].activeSelf);
            Assert.Same(target, map.m_Target);
            Assert.Same(target.transform, camera.Anchor);
            Assert.True(controls[kind == 2 ? 1 : 0].activeSelf);
            Assert.Equal(kind != 2, handler.AccBtn.enabled);
        }
    }

    [Fact]
    public void GAME2_VehicleManagerReleasesTheLevelsVehicle()
    {
        Add<Preferences>("Preferences").Level = 2;
        var manager = Add<VehicleManager>("VehicleManager");
        // Level 2 should release the second car, Excavator, together with its camera, the second
        // child of VehicleCams, while Loader stays frozen.
        manager.Cars = new[] { Car("Loader"), Car("Excavator") };
        manager.VehicleCams = Go("VehicleCams");
        Off("LoaderCam", manager.VehicleCams);
        Off("ExcavatorCam", manager.VehicleCams);
        var map = Add<bl_MiniMap>("Map");
        manager.Map = map.gameObject;
        manager.ExcavatorControls = Off("ExcavatorControls");
        Run(0.02f);
        Assert.True(manager.VehicleCams.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(manager.Cars[1].GetComponent<RCC_CarControllerV3>().canControl);
        Assert.Equal(RigidbodyConstraints.None, manager.Cars[1].GetComponent<Rigidbody>().constraints);
        Assert.Equal(RigidbodyConstraints.FreezePosition, manager.Cars[0].GetComponent<Rigidbody>().constraints);
        Assert.Same(manager.Cars[1], map.m_Target);
        Assert.True(manager.ExcavatorControls.activeSelf);
    }

    [Fact]
    public void GAME8_ExcavatorMovesEachPartUpToItsLimit()
    {
        ExcavatorControl excavator = Excavator();
        foreach (string axis in new[] { "ExcvatorBody", "ExcvatorArm", "ExcvatorForeArm", "ExcvatorHand" })
            Axis(axis, 1);
        // Two seconds at full deflection are enough for every joint to reach its maximum and stay
        // there: 90, 30, 40 and 30 degrees.
        Run(2);
        Assert.InRange(excavator.body.localEulerAngles.y, 89.9f, 91.1f);
        Assert.InRange(excavator.lBow.localEulerAngles.x, 29.9f, 31.1f);
        Assert.InRange(excavator.arm.localEulerAngles.x, 39.9f, 41.1f);
        Assert.InRange(excavator.hand.localEulerAngles.x, 29.9f, 31.1f);
        // The bucket's collider is still off after 2 seconds and on after 5.1 in total, which is
        // why the dig tests wait 5.1 seconds before digging.
        Assert.False(excavator.hand.GetComponent<BoxCollider>().enabled);
        Run(3.1f);
        Assert.True(excavator.hand.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ExcavatorStopsAtItsSignedMinimumsAndIgnoresPartialDeflection()
    {
        ExcavatorControl excavator = Excavator();
        foreach (string axis in new[] { "ExcvatorBody", "ExcvatorArm", "ExcvatorForeArm", "ExcvatorHand" })
            Axis(axis, -0.7f);
        // A push of -0.7 for 0.2 s leaves the body at 0 degrees, so a partial push does not turn
        // it.
        Run(0.2f);
        Assert.Equal(0, excavator.body.localEulerAngles.y, 3);
        foreach (string axis in new[] { "ExcvatorBody", "ExcvatorArm", "ExcvatorForeArm", "ExcvatorHand" })
            Axis(axis, -1);
        Run(2);
        // The minimums are read through Signed, since the body at -90 degrees reads back as 270.
        Assert.InRange(Signed(excavator.body.localEulerAngles.y), -91.1f, -89.9f);
        Assert.InRange(Signed(excavator.lBow.localEulerAngles.x), -11.1f, -9.9f);
        Assert.InRange(Signed(excavator.arm.localEulerAngles.x), -21.1f, -19.9f);
        Assert.InRange(Signed(excavator.hand.localEulerAngles.x), -31.1f, -29.9f);
    }

    [Fact]
    public void GAME9_DigAndDumpThreeTimesCompletesTheLevel()
    {
        ExcavatorControl excavator = Excavator();
        for (int i = 0; i < 3; i++)
            Box("SandHeap", new Vector3(0, 0, 7), 2).AddComponent<DigArea>();
        // At (7, 2, 0) the truck is where a 90-degree body turn carries the bucket from (0, 2, 7).
        var truck = Box("Truck", new Vector3(7, 2, 0), 2).AddComponent<DumpSand>();
        truck.fillImage = Add<Image>("Fill", Off("FillBar"));
        // Waits out the 5.1 seconds after which the bucket's collider is on.
        Run(5.1f);
        for (int i = 0; i < 3; i++)
        {
            // Lowering the arm for 0.4 s fills the bucket, shown by its active Sand child, and
            // raising it for 0.4 s brings it back up.
            Hold("ExcvatorArm", 1, 0.4f);
            Assert.True(excavator.hand.GetChild(0).gameObject.activeSelf);
            Hold("ExcvatorArm", -1, 0.4f);
            Hold("ExcvatorBody", 1, 1.9f);
            // The bucket leaves the truck and comes back while it empties.
            Hold("ExcvatorBody", -1, 0.4f);
            Hold("ExcvatorBody", 1, 0.4f);
            Run(3.1f);
            // Each dump adds a third, giving 1/3, 2/3 and then 1 after the third, when the
            // level-complete panel is expected on.
            Assert.Equal((i + 1) / 3f, truck.fillImage.fillAmount, 3);
            Assert.False(excavator.hand.GetChild(0).gameObject.activeSelf);
            // Swinging back for 1.9 s returns the bucket over the heaps for the next pass.
            Hold("ExcvatorBody", -1, 1.9f);
        }
        Assert.True(levelComplete.activeSelf);
    }

    [Fact]
    public void DumpingAnEmptyBucketDoesNothing()
    {
        ExcavatorControl excavator = Excavator();
        var truck = Box("Truck", new Vector3(7, 2, 0), 2).AddComponent<DumpSand>();
        truck.fillImage = Add<Image>("Fill", Off("FillBar"));
        Run(5.1f);
        // Swinging an empty bucket over the truck leaves the Dust child off and the fill at 0.
        Hold("ExcvatorBody", 1, 1.9f);
        Run(3.1f);
        Assert.False(excavator.hand.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, truck.fillImage.fillAmount);
    }

    [Fact]
    public void GAME10_PalletJackLiftsWithinItsLimits()
    {
        var jack = Add<PalletJack>("PalletJack");
        jack.lifter = Go("Lifter", jack.gameObject);
        jack.maxHand = 1;
        // Holding the up button for 2 s leaves the lifter between 2.2 and 2.25, and holding the
        // down button for 2 s leaves it between -0.25 and -0.2.
        jack.UpPointerDown();
        Run(2);
        jack.UpPointerUp();
        Assert.InRange(jack.lifter.transform.localPosition.y, 2.2f, 2.25f);
        jack.DownPointerDown();
        Run(2);
        jack.DownPointerUp();
        Assert.InRange(jack.lifter.transform.localPosition.y, -0.25f, -0.2f);
        // Driven by the axis instead, the lifter ends within 0.05 above maxHand, 1, after 2 s.
        Axis("PalletHand", 1);
        Run(2);
        Assert.InRange(jack.lifter.transform.localPosition.y, 1f, 1.05f);
    }

    [Fact]
    public void GAME11_DrillSwapsTheRods()
    {
        var drill = Add<Drilling>("Driller");
        drill.staticRod = Go("StaticRod");
        drill.DrilRod = Off("DrillRod");
        // Starting and stopping swap which of the two rods is active.
        drill.Startdrilling();
        Assert.True(drill.DrilRod.activeSelf && !drill.staticRod.activeSelf);
        drill.stopDrilling();
        Assert.True(drill.staticRod.activeSelf && !drill.DrilRod.activeSelf);
    }

    [Fact]
    public void GAME12_RoadCleanerCleansGarbageAndDust()
    {
        var cleaning = Add<Cleaning>("RoadCleaner");
        cleaning.gameObject.AddComponent<Rigidbody>();
        (cleaning.staticRod, cleaning.RotRod, cleaning.Dust) = (Go("StaticRod"), Off("RotRod"), Off("Dust"));
        cleaning.StartCleaning();
        Assert.True(cleaning.RotRod.activeSelf && cleaning.Dust.activeSelf && !cleaning.staticRod.activeSelf);
        cleaning.stopCleaning();
        Assert.True(cleaning.staticRod.activeSelf && !cleaning.RotRod.activeSelf);
        // With the brush at the origin and the targets at z 3 and z 6, no two boxes overlap, so
        // each move touches only one target.
        GameObject brush = Box("Brush", Vector3.zero);
        brush.AddComponent<RoadCleanerMechanism>();
        GameObject dustEffect = Off("DustEffect", brush), garbageEffect = Off("GarbageEffect", brush);
        GameObject garbage = Box("Garbage", new Vector3(0, 0, 3), 1, "Garbage"), dust = Box("Dust", new Vector3(0, 0, 6), 1, "Dust");
        // One frame before the first move lets the brush start outside both targets.
        Run(0.02f);
        brush.transform.position = garbage.transform.position;
        Run(0.02f);
        // Unity's bool conversion gives false for a destroyed object, so this checks that the
        // garbage was destroyed.
        Assert.False(garbage);
        Assert.True(garbageEffect.activeSelf);
        brush.transform.position = dust.transform.position;
        Run(0.02f);
        Assert.False(dust);
        Assert.True(dustEffect.activeSelf);
        // Both effects go off again within 3 seconds.
        Run(3);
        Assert.False(garbageEffect.activeSelf || dustEffect.activeSelf);
    }

    [Fact]
    public void GAME13_MixerUnloadsAndStops()
    {
        var mixer = Add<MixtureUnloadingController>("Mixer");
        mixer.gameObject.AddComponent<Rigidbody>();
        mixer.cylinder = Add<Animator>("Cylinder").gameObject;
        mixer.mud = Off("Mud");
        // Starting enables the cylinder's animator and shows the mud, and stopping undoes both.
        mixer.startUnload();
        Assert.True(mixer.cylinder.GetComponent<Animator>().enabled && mixer.mud.activeSelf);
        mixer.StopUnload();
        Assert.False(mixer.cylinder.GetComponent<Animator>().enabled || mixer.mud.activeSelf);
    }
}
