/*
 * Drives the game through Host.Run commands against the engine stub, then checks scene objects,
 * PlayerPrefs and console output. Each test's constructor empties the prefs, resets the menu's
 * static flag, captures standard output and loads scene 0, so every test starts from the menu with
 * nothing saved. The helpers look objects up by name and take the newest, so after a load they see
 * the fresh scene's copies. Tests run one at a time because the engine, input and prefs all live
 * in statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Console output goes to this writer for the whole test and is read back with ToString.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Prefs are static and held in memory, so without this an unlock from one test would carry
        // into the next.
        PlayerPrefs.DeleteAll();
        // This flag is static as well and would otherwise survive between tests.
        MainMenuScene.IsgameStarted = false;
        Console.SetOut(output);
        Host.Start(false);
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    static GameObject Named(string name) => Engine.Objects.Last(o => o.name == name);
    static bool Shown(string name) => Named(name).activeInHierarchy;
    static float Torque(string wheel) => Named(wheel).GetComponent<WheelCollider>().motorTorque;
    static float Steer(string wheel) => Named(wheel).GetComponent<WheelCollider>().steerAngle;
    static float Height(string heap) => Named(heap).transform.localScale.y;

    /// <summary>
    /// Two rounds of Dig and Drop after driving onto the parking box; the waits come to 105, 155
    /// and 305 frames.
    /// </summary>
    static readonly string[] DigTwice = { "move Excavator 50 1 0", "wait 2.1", "tap Dig", "wait 3.1", "tap Drop", "wait 6.1", "tap Dig", "wait 3.1", "tap Drop", "wait 6.1" };

    [Fact]
    public void MenuExitDialogBlocksPlayUntilNoThenPlayLoadsLevelSelection()
    {
        // After 3 s of frames the menu's boxes can be hit. The click on exit opens the dialog,
        // after which Play must not load a scene.
        Play("wait 3", "click 400 200", "click 400 300");
        Assert.True(Shown("ExtiDialoge"));
        Assert.DoesNotContain("Loaded scene 1", output.ToString());
        // No closes the dialog, MoreApps opens the store link, and Play then loads scene 1.
        Play("click 500 400", "click 400 100", "click 400 300");
        Assert.Contains("OpenURL https://play.google.com", output.ToString());
        Assert.Contains("Loaded scene 1", output.ToString());
    }

    [Fact]
    public void MenuOnAndroidShowsAdsAndYesQuits()
    {
        // Starting again, this time on Android, reloads scene 0.
        Host.Start(true);
        Play("wait 3", "click 400 200", "click 300 400");
        // The \r characters are removed so the check holds with either line ending.
        Assert.Contains("AdMob: SmartBanner banner at Top\nAdMob: interstitial ad\nUnity Ads: initialized", output.ToString().Replace("\r", ""));
        Assert.True(Application.quit);
    }

    [Fact]
    public void LevelSelectionWrapsRefusesLockedAndLoadsUnlocked()
    {
        // Left from the first level wraps round to the third.
        Play("load 1", "tap Left");
        Assert.True(Shown("Level3") && !Shown("Level1") && !Shown("Lock1") && Shown("Lock2"));
        // Level 2 is locked, so Select there leaves it on show.
        Play("load 1", "tap Left", "tap Right", "tap Right", "tap Select");
        Assert.True(Shown("Level2") && Shown("Lock2"));
        Play("load 1", "tap Select");
        // Selecting the first level stores 2, the scene index that it loads.
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.EndsWith("Loaded scene 2", output.ToString().Trim());
    }

    [Fact]
    public void DrivingAppliesTorqueAndFrontSteerWhileHeld()
    {
        Play("load 2", "press Race", "press Left", "wait 0.5");
        // All four wheels get the torque, while only the first two steer, with left being
        // negative.
        Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(500, Torque("ExcavatorWheel" + i)));
        Assert.Equal(new[] { -30f, -30f, 0f, 0f }, Enumerable.Range(1, 4).Select(i => Steer("ExcavatorWheel" + i)));
        var audio = Named("Excavator").GetComponent<AudioSource>();
        // The pitch rises while driving and must fall again after release.
        float raised = audio.pitch;
        Assert.True(raised > 1.2f);
        Play("release Race", "release Left", "press Reverse", "press Right", "wait 0.1");
        Assert.Equal(-500, Torque("ExcavatorWheel4"));
        Assert.Equal(30, Steer("ExcavatorWheel2"));
        Play("release Reverse", "release Right", "wait 0.5");
        // Once both buttons are released, torque and steer return to 0.
        Assert.Equal(0, Torque("ExcavatorWheel1"));
        Assert.Equal(0, Steer("ExcavatorWheel1"));
        Assert.True(audio.pitch < raised);
    }

    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void ExcavatorDigsTwoRoundsThenHandsOnOrCompletes(int scene, bool completes)
    {
        // Drop is not interactable yet, so this tap changes nothing and the truck heap stays at 1.
        Play("load " + scene, "tap Drop", "move Excavator 50 1 0");
        Assert.Equal(1, Height("TruckHeap"));
        Assert.Equal("(50, 1, 5)", Named("Excavator").transform.position.ToString());
        Assert.True(Named("Excavator").GetComponent<Rigidbody>().isKinematic);
        Assert.True(!Shown("DriveControls") && Shown("DigControls") && Shown("AnimationCamera"));
        // Reloading resets the scene before the two full rounds are played.
        Play(new[] { "load " + scene }.Concat(DigTwice).ToArray());
        Assert.Equal(6, Height("SandHeap"));
        Assert.Equal(5, Height("TruckHeap"));
        // Scene 2 shows the truck's controls, while scene 3 shows LevelComplete instead.
        Assert.Equal(!completes, Shown("SteerControls"));
        Assert.Equal(completes, Shown("LevelComplete"));
        Assert.Equal(completes, Shown("AnimationCamera"));
        Assert.Equal(completes, Shown("Dig"));
    }

    [Fact]
    public void TruckOnDumpAreaCompletesLevelAndUnlocksNext()
    {
        // Selecting level 1 loads scene 2 with level set to 2, and parking the truck on the dump
        // area completes it.
        Play("load 1", "tap Select", "move Truck 100 1 0");
        Assert.True(Shown("LevelComplete") && GameController.IsGameOver);
        Assert.Equal(101.31f, Named("TruckArrow").transform.eulerAngles.y, 0.01f);
        Play("load 1");
        // Level is 2, which is above levels (1) and not above LevelCount (3), so levels becomes 2
        // and Lock2 is hidden.
        Assert.False(Shown("Lock2"));
        Play("load 2");
        // GameController.Start resets the static on each load.
        Assert.False(GameController.IsGameOver);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(4)]
    public void UnlockNeverLowersNorPassesLevelCount(int level)
    {
        // With levels already at 3, level 2 is not above it and level 4 is above LevelCount 3, so
        // neither case stores anything.
        PlayerPrefs.SetInt("levels", 3);
        PlayerPrefs.SetInt("level", level);
        Play("load " + level, "move Truck 100 1 0");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(3, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void HelicopterShowsAltitudeHelpAndCyclesCamerasUntilGameOver()
    {
        Play("load 2");
        var altitude = Named("Altitude").GetComponent<Text>();
        var cameras = new[] { Named("Main Camera").GetComponent<Camera>(), Named("HeliCam").GetComponent<Camera>() };
        // The helicopter starts at y 50, which shows as 50 ft.
        Assert.Equal("50 ft", altitude.text);
        Assert.False(Shown("Help2"));
        Play("tap Camera");
        Assert.True(!cameras[0].enabled && cameras[1].enabled);
        // A second tap returns to the main camera; after the move the altitude reads 80 ft and
        // Help2 is shown.
        Play("tap Camera", "move Helicopter 0 80 -50");
        Assert.True(cameras[0].enabled && !cameras[1].enabled);
        Assert.Equal("80 ft", altitude.text);
        Assert.True(Shown("Help2"));
        // Once the level is over, Camera no longer switches views.
        Play("move Truck 100 1 0", "tap Camera");
        Assert.True(cameras[0].enabled && !cameras[1].enabled);
    }

    [Fact]
    public void MarkerFollowsTruckKeepingItsHeight()
    {
        // The fifth number turns the truck 45 degrees about y.
        Play("load 2", "move Truck 10 1 30 45");
        // The marker's x and z follow the truck, while its y stays at 100.
        Assert.Equal("(10, 100, 30)", Named("Marker").transform.position.ToString());
        Assert.Equal(45, Named("Marker").transform.eulerAngles.y, 0.01f);
    }
}
