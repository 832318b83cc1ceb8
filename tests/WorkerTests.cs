/*
 * Tests for the worker's part of the game: the intro cut scene, walking, boarding the survey car,
 * parking it, and the tap-driven survey. CutScene, Worker and Survey build the objects each script
 * reads, and Tap presses the mouse button right of the screen centre and runs one frame. The
 * worker and the car reach a trigger at z = 10 by driving the Vertical axis, and each test checks
 * state before and after set totals of Run time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorkerTests : Scene
{
    private static CutSceneControlsHandler CutScene()
    {
        // The trigger spans z 9 to 11, so a worker starting at z 6 meets it by walking forward.
        var cut = Box("WorkerCarStop", new Vector3(0, 0, 10), 2).AddComponent<CutSceneControlsHandler>();
        cut.gameObject.AddComponent<bl_MiniMapItem>();
        cut.cutSceneObject = Off("CutSceneObject");
        cut.cutSceneDialog = Off("CutSceneDialog");
        cut.playerCutScene = Add<Animator>("CutScenePlayer").gameObject;
        cut.actualWorker = Off("Worker");
        cut.playerControls = Off("PlayerControls");
        cut.CarDropPoint = Off("CarDropPoint");
        cut.mapTarget = Add<bl_MiniMap>("Map").gameObject;
        cut.canvasPlayer = Off("CanvasPlayer");
        cut.WorkerCar = Off("WorkerCar");
        cut.canvasGroup = Add<CanvasGroup>("PlayerCanvas");
        cut.meshBlink = new[] { Add<SkinnedMeshRenderer>("StopMarker").gameObject };
        // A frozen survey car, which boarding should release and make controllable.
        cut.surveyCar = Car("SurveyCar");
        cut.followCamera = Off("FollowCamera");
        cut.followCamera.AddComponent<FollowCamera>();
        return cut;
    }

    private static HumanController Worker(Vector3 position)
    {
        var worker = Box("Worker", position, 1, "HumanPlayer").AddComponent<HumanController>();
        worker.gameObject.AddComponent<Animator>();
        (worker.moveSpeed, worker.rotateSpeed, worker.ActivatePlayer) = (4, 90, true);
        return worker;
    }

    [Fact]
    public void GAME3_IntroCutSceneHandsOverToTheWorker()
    {
        CutSceneControlsHandler cut = CutScene();
        // At 2.1 s the cut scene object and dialog show; by 10.6 s they are gone and the worker,
        // car and controls are active, with the camera on the worker.
        Run(2.1f);
        Assert.True(cut.cutSceneObject.activeSelf && cut.cutSceneDialog.activeSelf);
        Run(8.5f);
        Assert.False(cut.cutSceneObject.activeSelf || cut.cutSceneDialog.activeSelf);
        Assert.True(cut.actualWorker.activeSelf && cut.WorkerCar.activeSelf && cut.playerControls.activeSelf);
        Assert.Same(cut.actualWorker.transform, cut.followCamera.GetComponent<FollowCamera>().target);
        Assert.Equal(1, cut.canvasGroup.alpha);
    }

    [Fact]
    public void GAME4_WorkerWalksAndTurnsByTheAxes()
    {
        HumanController worker = Worker(Vector3.zero);
        Axis("Vertical", 1);
        Run(1);
        Assert.Equal(4, worker.transform.position.z, 1);
        Assert.True(worker.GetComponent<Animator>().GetBool("isWalk"));
        Axis("Vertical", 0);
        Axis("Horizontal", 1);
        Run(1);
        Assert.Equal(90, worker.transform.eulerAngles.y, 0);
        Assert.True(worker.GetComponent<Animator>().GetBool("isStand"));
    }

    [Fact]
    public void GAME5_WorkerBoardsTheSurveyCar()
    {
        CutSceneControlsHandler cut = CutScene();
        HumanController worker = Worker(new Vector3(0, 0, 6));
        Axis("Vertical", 1);
        // At speed 4 the worker moves 3.2 in 0.8 s to z 9.2, its front at 9.7 inside the trigger:
        // the stop's minimap item is removed, the worker loses control and the marker stops
        // rendering.
        Run(0.8f);
        Assert.Null(cut.GetComponent<bl_MiniMapItem>());
        Assert.False(worker.ActivatePlayer || cut.meshBlink[0].GetComponent<SkinnedMeshRenderer>().enabled);
        // 1.6 s later the worker is hidden and the car is released, with the camera and minimap
        // following it.
        Run(1.6f);
        Assert.False(worker.gameObject.activeSelf);
        Assert.True(cut.CarDropPoint.activeSelf);
        Assert.Same(cut.surveyCar, cut.mapTarget.GetComponent<bl_MiniMap>().m_Target);
        Assert.True(cut.surveyCar.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.Same(cut.surveyCar.transform, cut.followCamera.GetComponent<FollowCamera>().target);
    }

    [Fact]
    public void GAME6_SurveyCarParksAtTheDropPoint()
    {
        var drop = Box("CarDropPoint", new Vector3(0, 0, 10), 2).AddComponent<CarDroppoint>();
        // The car should end at this point's position and 90-degree heading.
        drop.transform.rotation = Quaternion.Euler(0, 90, 0);
        drop.gameObject.AddComponent<bl_MiniMapItem>();
        drop.meshes = new[] { Add<MeshRenderer>("Marker").gameObject };
        (drop.touchPlayer, drop.surveyScene, drop.followCam) = (Off("TouchPlayer"), Off("SurveyScene"), Go("FollowCamera"));
        (drop.FillImage, drop.ImageDialog) = (Off("FillImage"), Off("ImageDialog"));
        GameObject car = Car("SurveyCar");
        car.GetComponent<RCC_CarControllerV3>().canControl = true;
        // The car's body box, tagged Player, nested under Model and Chassis.
        Box("Body", Vector3.zero, 1, "Player", Go("Chassis", Go("Model", car)));
        Axis("Vertical", 1);
        Run(1);
        // On arrival the car loses control and is frozen in position and rotation, and the drop
        // point turns its trigger and marker off; 2 s later the car sits on the point and the
        // survey objects have replaced the follow camera.
        Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl || drop.GetComponent<BoxCollider>().enabled);
        Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, car.GetComponent<Rigidbody>().constraints);
        Assert.False(drop.meshes[0].GetComponent<MeshRenderer>().enabled);
        Run(2);
        Assert.Equal(10, car.transform.position.z, 3);
        Assert.Equal(90, car.transform.eulerAngles.y, 1);
        Assert.True(drop.surveyScene.activeSelf && drop.touchPlayer.activeSelf && drop.FillImage.activeSelf && drop.ImageDialog.activeSelf);
        Assert.False(drop.followCam.activeSelf);
    }

    // The surveyor, the camera above the ground and the taps' marker, as the survey scene holds them.
    private static touchPlayerMovement Survey(int groundLayer)
    {
        GameObject camera = Go("MainCamera", null, "MainCamera");
        camera.AddComponent<Camera>();
        // Looking straight down from 10 units up, screen right maps to world +x, so a tap right of
        // the centre lands at a positive x on the ground.
        camera.transform.position = new Vector3(0, 10, 0);
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        GameObject ground = Box("Ground", new Vector3(0, -0.5f, 0));
        // A 40 by 40 ground whose top face lies at y = 0.
        ground.GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        // The layer decides whether a tap starts a walk: layer 9 does and layer 0 does not, as the
        // two tests check.
        ground.layer = groundLayer;
        Add<touchScript>("TouchScript").particles = Go("TapMarker");
        var surveyor = Add<touchPlayerMovement>("Surveyor");
        surveyor.gameObject.AddComponent<Animator>();
        (surveyor.total_Touch, surveyor.fillBar) = (2, Add<Image>("FillBar"));
        (surveyor.ImageMessage, surveyor.ImageDialog) = (Off("ImageMessage"), Go("ImageDialog"));
        // One frame lets the scripts start before the first tap.
        Run(0.02f);
        return surveyor;
    }

    private static void Tap()
    {
        // Marks the left button as pressed at 200 pixels right of the centre, then runs that
        // frame.
        Input.MouseButtonsDown.Add(0);
        Input.mousePosition = new Vector3(Screen.width / 2 + 200, Screen.height / 2, 0);
        Run(0.02f);
    }

    [Fact]
    public void GAME7_SurveyByTapsFillsTheBarAndCompletes()
    {
        touchPlayerMovement surveyor = Survey(9);
        Tap();
        Run(5);
        Assert.True(surveyor.transform.position.x > 1);
        // With total_Touch 2, each completed tap adds 0.5 to the bar.
        Assert.Equal(0.5f, surveyor.fillBar.fillAmount);
        Tap();
        Run(5);
        Assert.Equal(1, surveyor.fillBar.fillAmount);
        Assert.True(surveyor.ImageMessage.activeSelf);
        Assert.False(surveyor.ImageDialog.activeSelf);
        // 4.1 s after the second tap's walk, the level-complete panel shows.
        Run(4.1f);
        Assert.True(levelComplete.activeSelf);
    }

    [Fact]
    public void TapOffTheSurveyLayerStartsNoWalk()
    {
        touchPlayerMovement surveyor = Survey(0);
        Tap();
        Run(5.1f);
        // The shared touchScript instance reports no walk, and the bar stays empty.
        Assert.False(touchScript.instance_touchScript.isWalk);
        Assert.Equal(0, surveyor.fillBar.fillAmount);
    }
}
