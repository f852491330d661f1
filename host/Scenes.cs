// The scenes, built in code as the scene files would hold them, with the UI buttons wired to the
// scripts' methods as the scenes' button events are.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Indexes 2, 3 and 4 are the three levels, and only index 3 passes true; Load throws on any
    /// other index.
    /// </summary>
    static readonly Action[] scenes = { Menu, LevelSelection, () => Level(false), () => Level(true), () => Level(false) };

    /// <summary>
    /// The position is set before parenting, and the stub's SetParent keeps it as given, so
    /// children are placed in world coordinates.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        if (parent != null) made.transform.SetParent(parent.transform);
        // Objects start active, so this matters only for ones created hidden.
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// localScale doubles as the collider size: Raycast treats the box as localScale wide around
    /// its position, so Play at x 400 with width 100 spans x 350 to 450.
    /// </summary>
    static GameObject Box(string name, float x, float y, float z, float width, float height, float depth, GameObject parent = null)
    {
        var box = Make(name, x, y, z, parent);
        box.transform.localScale = new Vector3(width, height, depth);
        box.AddComponent<BoxCollider>();
        return box;
    }

    /// <summary>
    /// Touch calls the registered actions; the returned Button lets a scene make the button
    /// non-interactable from the start.
    /// </summary>
    static Button UIButton(string name, GameObject parent, Action down, Action up)
    {
        var button = Make(name, parent: parent);
        buttons.Add((button, down, up));
        return button.AddComponent<Button>();
    }

    /// <summary>
    /// The menu's choices are boxes hit by the camera's ray, not UI buttons. The camera sits at the
    /// origin facing +z, so a click at (400, 200) hits exit, which stands at z 10.
    /// </summary>
    static void Menu()
    {
        var camera = Make("Main Camera");
        var menu = camera.AddComponent<MainMenuScene>();
        menu.ControllerCamera = camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        menu.spriterenderer = Make("Splash").AddComponent<Image>();
        // Mainmenu starts hidden, and raycasts skip every box under it until it is shown.
        menu.Mainmenu = Make("Mainmenu", active: false);
        Box("Play", 400, 300, 10, 100, 50, 1, menu.Mainmenu);
        Box("exit", 400, 200, 10, 100, 50, 1, menu.Mainmenu);
        Box("MoreApps", 400, 100, 10, 100, 50, 1, menu.Mainmenu);
        // The dialog is created active, so Yes and No can be hit whenever Mainmenu is active,
        // unless a script hides the dialog.
        var dialog = Make("ExtiDialoge", parent: menu.Mainmenu);
        Box("Yes", 300, 400, 10, 100, 50, 1, dialog);
        Box("No", 500, 400, 10, 100, 50, 1, dialog);
    }

    static void LevelSelection()
    {
        var selection = Make("LevelSelection");
        selection.AddComponent<AudioSource>();
        var script = selection.AddComponent<LevelSelectionScript>();
        // Only Level1 starts shown, while all three locks start shown.
        script.Levels = Enumerable.Range(1, 3).Select(i => Make("Level" + i, active: i == 1).transform).ToArray();
        script.Locks = Enumerable.Range(1, 3).Select(i => Make("Lock" + i)).ToArray();
        script.Loading = Make("Loading", active: false);
        // These buttons act only on pointer up, so a "press" alone does nothing to them.
        UIButton("Left", null, null, script.Leftbutton);
        UIButton("Right", null, null, script.Rightbutton);
        UIButton("Select", null, null, script.SelectButton);
        UIButton("Back", null, null, script.BackToMainMenu);
    }

    // Level 2 ends when the digging is done; levels 1 and 3 then hand steering to the truck.
    static void Level(bool gameOverAtDig)
    {
        var mainCamera = Make("Main Camera", 0, 20, -40);
        var game = mainCamera.AddComponent<GameController>();
        game.LevelCount = 3;
        // The main camera comes first and is enabled; the helicopter's camera starts disabled.
        var cameras = new[] { mainCamera.AddComponent<Camera>(), Make("HeliCam", 0, 50, -200).AddComponent<Camera>() };
        cameras[1].enabled = false;
        // A 1000 by 1000 slab whose top lies at y 0.
        Box("Ground", 0, -0.5f, 0, 1000, 1, 1000);
        // The box spans x 45 to 55 and z -5 to 5, with its top at y 0.2.
        var parking = Box("ExcavatorParking", 50, 0.1f, 0, 10, 0.2f, 10);
        // The box spans x 95 to 105, so "move Truck 100 1 0" puts the truck over it.
        var dumpArea = Box("DumpArea", 100, 0.1f, 0, 10, 0.2f, 10);
        // The dig spot faces +x; the tests expect the excavator at this position once it is on the
        // parking box.
        var digSpot = Make("DigSpot", 50, 1, 5);
        digSpot.transform.rotation = Quaternion.Euler(0, 90, 0);

        var excavator = Make("Excavator", 0, 1, 0);
        excavator.AddComponent<Rigidbody>();
        var animation = excavator.AddComponent<Animation>();
        // Each clip lasts one second; the stub's Animation only records clips and plays nothing.
        foreach (var clip in new[] { "Dig", "Fall", "Reset" }) animation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
        var drive = Make("DriveControls");
        // The excavator's drive buttons sit under DriveControls, which is active from the start.
        Car(excavator, "ExcavatorWheel", drive);
        var work = excavator.AddComponent<ExcuvatorFunctionality>();
        work.ExcuvatorParking = parking;
        work.ExcuvatorPosition = digSpot;
        work.Handlebutton = drive;
        // This matches the two Dig and Drop rounds that the tests play.
        work.TotalTimes = 2;
        work.ExcuvatorBody = Make("ExcavatorBody", 0, 1, 0, excavator);
        work.Arrow = Make("ExcavatorArrow", 0, 4, 0, excavator);
        work.HeapLeftSide = Make("SandHeap", 55, 0, 10).transform;
        // The heap starts 12 high; after two rounds the tests expect 6 here and 5 in the truck
        // heap, which starts at scale 1.
        work.HeapLeftSide.localScale = new Vector3(4, 12, 4);
        work.SandInHand = Make("SandInHand", 50, 3, 8, active: false).transform;
        work.DustParticle = Make("Dust", 50, 1, 0, active: false).transform;
        work.AnimationCamera = Make("AnimationCamera", active: false);
        work.size = 10;
        work.IsforGameOver = gameOverAtDig;
        // Exactly one of the two flags is set.
        work.IsforShiftcontrol = !gameOverAtDig;

        var truck = Make("Truck", 0, 1, 20);
        // The truck's buttons start hidden until GameController.StartSteer shows them.
        var steer = Make("SteerControls", active: false);
        Car(truck, "TruckWheel", steer);
        game.SteerControls = steer;
        // The heap is parented to the truck but placed in world space, 1 above the truck.
        work.HeapInside = Make("TruckHeap", 0, 2, 20, truck).transform;
        var dumper = truck.AddComponent<DumperAreas>();
        dumper.Parking = dumpArea;
        dumper.Arrow = Make("TruckArrow", 0, 4, 20, truck);

        var digControls = Make("DigControls");
        work.ExcuvatorControls = digControls;
        UIButton("Dig", digControls, null, work.VehicleHandle);
        // Touch refuses buttons that are not interactable, so tapping Drop before any digging
        // reports "no button".
        UIButton("Drop", digControls, null, work.FallDownAnimation).interactable = false;

        var helicopter = Make("Helicopter", 0, 50, -200).AddComponent<Helicamera>();
        helicopter.allcameras = cameras;
        helicopter.Excuvator = excavator;
        helicopter.Help2Object = Make("Help2", active: false);
        helicopter.Altitude = Make("Altitude").AddComponent<Text>();
        UIButton("Camera", null, null, helicopter.ChangeTheCamera);
        game.LevelComplete = Make("LevelComplete", active: false);
        // The marker starts 100 above the truck, and PlayerPosition follows Target.
        Make("Marker", 0, 100, 20).AddComponent<PlayerPosition>().Target = truck.transform;
    }

    /// <summary>
    /// Both cars use the same four button names. Touch takes the last active match, so the truck's
    /// buttons, added later, win once SteerControls is shown.
    /// </summary>
    static void Car(GameObject body, string wheelName, GameObject controls)
    {
        var car = body.AddComponent<NewCarController>();
        car.MaxTorque = 500;
        car.Maxteer = 30;
        // The tests expect all four wheels to drive and only wheels 1 and 2 to steer.
        car.wheel = new Wheels { wheels = Enumerable.Range(1, 4).Select(i => Make(wheelName + i, parent: body).AddComponent<WheelCollider>()).ToArray() };
        UIButton("Race", controls, car.IsRaceDown, car.IsRaceUp);
        UIButton("Reverse", controls, car.IsReverseDown, car.IsReverseUp);
        UIButton("Left", controls, car.IsLeftDown, car.IsleftUp);
        UIButton("Right", controls, car.IsRightDown, car.IsRightUp);
    }
}
