/*
 * Drives the game through Game.Step and checks the scene state that results, building each test on
 * the constructor, which unpauses time, starts the game, loads Strings and runs the steps "mousex
 * 0" and two empty ones. Find, Place and Play are the only helpers, and Place is usually followed
 * by at least one step so the game's scripts see the new spot. xUnit makes a new JobTests for each
 * test, but static state such as PickupBot.child, Battery.placed, CameraScript.SpecialLookat and
 * SceneManager.scenes carries over unless Game.Start or a scene load resets it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of the game, then the rules they rest on: each plays the example's scenes through
// the game's own scripts, with keys as a player would, placing a robot or a block first where
// driving there would be long.
public class JobTests
{
    /// <summary>
    /// Time is static, and a paused menu leaves timeScale at 0, so it is set back to 1 before any
    /// step runs.
    /// </summary>
    public JobTests()
    {
        Time.timeScale = 1;
        Game.Start();
        SceneManager.LoadScene("Strings");
        Play("mousex 0", "", "");
    }

    /// <summary>
    /// First throws when no object has the name; with duplicate names it returns whichever one
    /// Engine.Objects lists first.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects().First(o => o.name == name);

    /// <summary>
    /// Each string becomes exactly one Game.Step call, in the order given.
    /// </summary>
    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Step(line);
        }
    }

    /// <summary>
    /// Keeps the current height and replaces the whole rotation with a turn of yaw degrees about y,
    /// so any tilt is dropped; yaw 180 faces -z, and 270 faces -x.
    /// </summary>
    static void Place(string name, float x, float z, float yaw = 0)
    {
        Transform placed = Find(name).transform;
        placed.position = new Vector3(x, placed.position.y, z);
        placed.eulerAngles = new Vector3(0, yaw, 0);
    }

    [Fact]
    public void DrivingJumpsThrustsUnderTheSpeedCapTurnsAndStopsUnderDrag()
    {
        GameObject tech = Find("Technician");
        Rigidbody body = tech.GetComponent<Rigidbody>();
        // The body must be above 0.8 ten steps into the jump; the next 60 steps let it land before
        // it drives.
        Play("space", "10");
        Assert.True(tech.transform.position.y > 0.8f);
        Play("60");
        float fastest = 0;
        // Speed is read after every single w step, so the cap is checked at its peak, not only at
        // the end.
        for (int i = 0; i < 20; i++)
        {
            Play("w");
            fastest = Math.Max(fastest, body.velocity.magnitude);
        }
        Assert.InRange(fastest, 5, 7.3f);
        Play("90");
        // Exactly zero: drag must bring the body fully to rest within the 90 steps.
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.True(tech.transform.position.z > 1.5f);
        Play("36 d");
        // Precision 1 rounds both sides to one decimal, so 44.96 passes and 44.9 fails.
        Assert.Equal(45, tech.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void JumpsOnlyFromTheGroundAndNotWhileCarryingAndDragSlowsEveryRobot()
    {
        GameObject pusher = Find("Pusher");
        // The second space comes five steps after the first, so it must not lift the robot again.
        Play("space", "5", "space", "40");
        Assert.True(Find("Technician").transform.position.y < 1.5f);
        Place("Pusher", 2, 1.5f);
        // At (2, 1.5) the Pusher grabs with shift, then tries to jump; carrying must keep it below
        // 0.55.
        Play("2", "shift", "", "space", "10");
        Assert.True(pusher.transform.position.y < 0.55f);
        // The Freezer is not steered, so this checks that drag also stops robots that get no
        // input.
        Find("Freezer").GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        Play("60");
        Assert.Equal(Vector3.zero, Find("Freezer").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void NumberKeysAndClicksPickTheSteeredRobot()
    {
        PlayerManager manager = Find("PlayerManager").GetComponent<PlayerManager>();
        GameObject rig = Find("CameraRig");
        // In the stub camera, (667, 253) is 267 right of and 47 below the centre of 800 x 600; at
        // tan 30° / 300 ≈ 0.001925 per pixel, the ray leaves along about (0.514, -0.090, 1) in
        // camera space and must hit the Pusher.
        Play("click 667 253");
        Assert.Same(Find("Pusher"), manager.currentPlayer);
        Play("4");
        Assert.Same(Find("Teleporter"), rig.GetComponent<CameraScript>().currentRobot);
        Assert.True(Find("Teleporter").GetComponent<TeleportBot>().enabled);
        Assert.False(Find("Pusher").GetComponent<PickupBot>().enabled);
        Assert.False(Find("Technician").GetComponent<TechBot>().enabled);
        Assert.True(rig.GetComponent<TrailRenderer>().enabled);
        Play("31");
        Assert.False(rig.GetComponent<TrailRenderer>().enabled);
        SceneManager.LoadScene("Hub");
        // In the Hub, key 2 must enable the Technician's script, whereas in Strings, 2 picks the
        // Pusher.
        Play("", "", "2");
        Assert.True(Find("Technician").GetComponent<TechBot>().enabled);
        Assert.False(Find("CameraRig").GetComponent<TrailRenderer>().enabled);
    }

    [Fact]
    public void CameraFollowsEasesToTheHeadingAndTurnsWithTheMouse()
    {
        GameObject rig = Find("CameraRig");
        Play("2", "120");
        Assert.True(Vector3.Distance(rig.transform.position, Find("Pusher").transform.position) < 0.01f);
        Play("36 d", "60");
        // The rig reaches the 45-degree heading only after 60 more steps; precision 0 accepts
        // anything that rounds to 45.
        Assert.Equal(45, rig.transform.eulerAngles.y, 0);
        Play("mousex 5", "rmb");
        // The expected yaws rise by twice each mousex value: 45 + 2 × 5 = 55, then 55 + 2 × 17.5 =
        // 90.
        Assert.Equal(55, rig.transform.eulerAngles.y, 0);
        Play("mousex 17.5", "rmb", "60");
        Assert.Equal(90, rig.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TracksScrollUnderTheSteeredRobotOnlyAndOppositeWaysWhenTurning()
    {
        Trackanim[] tracks = Find("Technician").GetComponent<TechBot>().GetComponentsInChildren<Trackanim>();
        Trackanim[] others = Find("Pusher").GetComponent<PickupBot>().GetComponentsInChildren<Trackanim>();
        Play("6 w");
        Assert.All(tracks, t => Assert.Equal(-0.5f, t.offset, 3));
        Assert.All(others, t => Assert.Equal(0, t.offset));
        Play("6 a");
        // Turning runs the tracks in opposite directions: from -0.5, the left one goes back to 0
        // and the right one goes on to -1. The right one is read through the material's
        // "Vector2_Offset" entry, which throws if it was never set.
        Assert.Equal(0, tracks.Single(t => !t.right).offset, 3);
        Assert.Equal(-1, tracks.Single(t => t.right).mat.vectors["Vector2_Offset"].y, 3);
    }

    [Fact]
    public void PusherGrabsCarriesAndDropsABlock()
    {
        GameObject pusher = Find("Pusher"), block = Find("Block");
        Play("2", "w", "60", "shift");
        // One w step and 60 idle steps bring the Pusher to the block; shift must then make the
        // block the held child of the Pusher.
        Assert.Same(block, PickupBot.child);
        Assert.Same(pusher.transform, block.transform.parent);
        Play("", "10 w", "60");
        // A carried block rides ahead of the Pusher along z, by more than 0.9.
        Assert.True(block.transform.position.z > pusher.transform.position.z + 0.9f);
        Play("shift", "20");
        Assert.Null(PickupBot.child);
        Assert.Null(block.transform.parent);
        Assert.Equal(0.5f, block.transform.position.y, 2);
    }

    [Fact]
    public void SwitchingAwayDropsABlockButKeepsTheTesseractAndNothingIsGrabbedInTheAir()
    {
        Place("Pusher", 2, 1.5f);
        // Key 1 right after the grab must make the Pusher let go of the block.
        Play("2", "shift", "1");
        Assert.Null(PickupBot.child);
        Assert.Null(Find("Block").transform.parent);
        Place("Pusher", 9, 1.5f);
        // At x 9, shift five steps after a jump must grab nothing; after landing, it gets the
        // Tesseract, which key 1 does not drop.
        Play("2", "space", "5", "shift");
        Assert.Null(PickupBot.child);
        Play("60", "shift", "1");
        Assert.Same(Find("Tesseract"), PickupBot.child);
        Assert.Same(Find("Pusher").transform, Find("Tesseract").transform.parent);
    }

    [Fact]
    public void FreezerFreezesAndUnfreezes()
    {
        GameObject freezer = Find("Freezer");
        Play("3", "shift", "10 w");
        // A kinematic body is skipped by the physics step, so z stays exactly 0 only if no script
        // moves the frozen Freezer.
        Assert.True(freezer.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, freezer.transform.position.z);
        Play("shift");
        Assert.False(freezer.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TeleporterBringsTheOthersAroundItUnfreezingThem()
    {
        // The Freezer is frozen first, so the last check shows that teleporting unfreezes it; the
        // others land one unit to +x, -x and +z of the Teleporter.
        Play("3", "shift", "4", "shift");
        Vector3 at = Find("Teleporter").transform.position;
        Assert.True(Vector3.Distance(at + new Vector3(1, 0, 0), Find("Technician").transform.position) < 0.01f);
        Assert.True(Vector3.Distance(at + new Vector3(-1, 0, 0), Find("Pusher").transform.position) < 0.01f);
        Assert.True(Vector3.Distance(at + new Vector3(0, 0, 1), Find("Freezer").transform.position) < 0.01f);
        Assert.False(Find("Freezer").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TeleporterTakesTheTesseractThatThePusherHolds()
    {
        Place("Pusher", 9, 1.5f);
        Play("2", "shift", "4", "shift");
        GameObject tesseract = Find("Tesseract");
        // The held Tesseract must end free, one unit to -z of the Teleporter.
        Assert.Null(tesseract.transform.parent);
        Assert.Null(PickupBot.child);
        Assert.True(Vector3.Distance(Find("Teleporter").transform.position + new Vector3(0, 0, -1), tesseract.transform.position) < 0.01f);
    }

    [Fact]
    public void TechnicianUsesTheDeviceAheadAndTakesAPortal()
    {
        Play("w", "60", "shift");
        Assert.True(Find("Lever").GetComponent<DoorOpen>().open);
        // After the lever, turning to face -z at (0, -1.5) puts the Technician at the portal, and
        // shift there must load the Hub.
        Place("Technician", 0, -1.5f, 180);
        Play("", "shift", "");
        Assert.Equal("Hub", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SeatedBatteryOpensItsDoorRecordsTheLevelAndTurnsTheCamera()
    {
        Place("Battery", -3, 5);
        Play("shift");
        // At z 5, the battery is out of its seat and shift must leave Battery.placed false; at
        // 5.6, its tag becomes Interactable.
        Assert.False(Battery.placed);
        Place("Battery", -3, 5.6f);
        Play("", "shift", "60");
        Assert.Equal("Interactable", Find("Battery").tag);
        Place("Technician", -3, 4);
        Play("", "shift");
        // From z 4, shift must open the BatteryDoor once, play the sound and record Strings as
        // done.
        Assert.Equal(1, Find("BatteryDoor").GetComponent<door>().openOn);
        Assert.True(Find("Technician").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Strings", Find("Completion").GetComponent<OverallCompletion>().completedLevels);
        Play("");
        // One step later, the camera must look at the door within one degree; 200 steps on, that
        // view must be over and the pitch back at 45.
        Assert.True(Vector3.Angle(Camera.main.transform.forward, Find("BatteryDoor").transform.position - Camera.main.transform.position) < 1);
        Play("200");
        Assert.False(CameraScript.SpecialLookat);
        Assert.Equal(45, Camera.main.transform.localEulerAngles.x, 1);
        OverallCompletion completion = Find("Completion").GetComponent<OverallCompletion>();
        int total = completion.totalComplete, levels = completion.completedLevels.Count;
        // Using the battery again must add nothing to either total.
        Play("shift");
        Assert.Equal(total, completion.totalComplete);
        Assert.Equal(levels, completion.completedLevels.Count);
    }

    [Fact]
    public void CompletionSkipsTheTutorial()
    {
        // The Strings layout loads under the name Tutorial, so the battery still plays its sound,
        // but the level must not be recorded.
        SceneManager.scenes["Tutorial"] = SceneManager.scenes["Strings"];
        SceneManager.LoadScene("Tutorial");
        Play("");
        Place("Battery", -3, 5.6f);
        Place("Technician", -3, 4);
        Play("", "shift", "60", "shift");
        Assert.True(Find("Technician").GetComponent<AudioSource>().isPlaying);
        Assert.DoesNotContain("Tutorial", Find("Completion").GetComponent<OverallCompletion>().completedLevels);
    }

    [Fact]
    public void DoorsSlideOpenWhenEnoughOpenersAreOnAndCloseAgain()
    {
        GameObject left = Find("LeverDoorLeft");
        Find("LeverDoor").GetComponent<door>().toOpen = 2;
        // With toOpen at 2, one lever leaves the left panel at x -0.5; at 1, it slides to -1.5,
        // and turning the lever off brings it back.
        Play("w", "60", "shift", "60");
        Assert.Equal(-0.5f, left.transform.position.x, 2);
        Find("LeverDoor").GetComponent<door>().toOpen = 1;
        Play("60");
        Assert.Equal(-1.5f, left.transform.position.x, 2);
        Play("shift", "60");
        Assert.Equal(-0.5f, left.transform.position.x, 2);
    }

    [Fact]
    public void PlateOpensItsDoorWhileABlockOrACarrierIsOnIt()
    {
        door plateDoor = Find("PlateDoor").GetComponent<door>();
        Place("Pusher", 2, 1.5f);
        Play("2", "shift", "30");
        Place("Pusher", 2, 4.8f);
        Play("");
        // A Pusher carrying the block onto the plate counts as one opener.
        Assert.Equal(1, plateDoor.openOn);
        Place("Pusher", 2, 1.5f);
        Play("");
        Assert.Equal(0, plateDoor.openOn);
        Play("shift", "");
        Place("Block", 2, 6);
        Play("");
        Assert.Equal(1, plateDoor.openOn);
        Place("Block2", 2.4f, 6);
        Play("");
        // Once the block is dropped, each object on the plate counts: two give 2, and none give 0.
        Assert.Equal(2, plateDoor.openOn);
        Place("Block", 2, 0);
        Place("Block2", 2.4f, 0);
        Play("");
        Assert.Equal(0, plateDoor.openOn);
    }

    [Fact]
    public void DoublePlatesOpenTheirDoorOnlyWithBothPressed()
    {
        door doubleDoor = Find("DoubleDoor").GetComponent<door>();
        Place("Block2", 11, 6);
        Play("");
        Assert.True(Find("DoublePlate2").GetComponent<DoorDoublePressurePlate>().pressed);
        // The second plate alone is pressed but opens nothing.
        Assert.Equal(0, doubleDoor.openOn);
        Place("Block", 9, 6);
        Play("");
        Assert.Equal(1, doubleDoor.openOn);
        Place("Block", 9, 0);
        Play("");
        Assert.Equal(0, doubleDoor.openOn);
        Place("Block", 9, 6);
        Place("Tesseract", 9.4f, 6);
        Play("30");
        Place("Block", 9, 0);
        Play("");
        // With both the Block and the Tesseract on the first plate, removing the Block must keep
        // the door open until the Tesseract leaves too.
        Assert.Equal(1, doubleDoor.openOn);
        Place("Tesseract", 9, 0);
        Play("");
        Assert.Equal(0, doubleDoor.openOn);
    }

    [Fact]
    public void TelepadsSwapWhatSitsOnThemWhenTheButtonOrThePlateFires()
    {
        Place("Freezer", 4, 3);
        Place("Technician", -1.5f, 0, 270);
        Play("", "shift");
        // Using the button moves the Freezer from the pad at z 3 to z -3; the block on the plate
        // at (4, 6) then sends it back.
        Assert.Equal(-3, Find("Freezer").transform.position.z, 2);
        Place("Block", 4, 6);
        Play("", "");
        Assert.Equal(3, Find("Freezer").transform.position.z, 2);
    }

    [Fact]
    public void FenceFallsApartWhenItsButtonIsUsed()
    {
        Place("Technician", -6, 1.5f);
        Play("", "shift", "30");
        foreach (BoxCollider piece in Find("Fence").GetComponent<Transform>().GetComponentsInChildren<BoxCollider>())
        {
            Assert.NotNull(piece.GetComponent<Rigidbody>());
            // Every piece that has a BoxCollider must now have a Rigidbody moving toward +x.
            Assert.True(piece.GetComponent<Rigidbody>().velocity.x > 0);
        }
    }

    [Fact]
    public void PortalsLoadTheirScenesForRobotsOnlyAndCompletionIsKept()
    {
        OverallCompletion completion = Find("Completion").GetComponent<OverallCompletion>();
        Place("Block", 0, -3);
        Play("");
        // A block on the portal must not load anything; the Technician, backing in with 15 s
        // steps, must load the Hub.
        Assert.Equal("Strings", SceneManager.GetActiveScene().name);
        Place("Technician", 0, -1.5f);
        Play("15 s");
        Assert.Equal("Hub", SceneManager.GetActiveScene().name);
        Play("60 w");
        Assert.Equal("Strings", SceneManager.GetActiveScene().name);
        // The same OverallCompletion object must survive both scene loads.
        Assert.Same(completion, Find("Completion").GetComponent<OverallCompletion>());
    }

    [Fact]
    public void HubPlaysTheTrackOfEachCompletedLevel()
    {
        Find("Completion").GetComponent<OverallCompletion>().completedLevels.Add("Strings");
        Assert.DoesNotContain(Engine.Objects(), o => o.name == "audioHandler");
        SceneManager.LoadScene("Hub");
        Play("", "");
        // Because Strings is marked done, the Hub must play its Strings track at volume 1 and keep
        // Drums silent.
        Assert.Equal(1, Find("Strings").GetComponent<AudioSource>().volume);
        Assert.Equal(0, Find("Drums").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void OptionsMenuPausesResumesLeavesRestartsAndExits()
    {
        GameObject tech = Find("Technician");
        Play("escape", "10 w");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("OptionsPanel").activeSelf);
        // While paused, ten w steps must not move the Technician from z 0.
        Assert.Equal(0, tech.transform.position.z);
        Play("", "escape");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(Engine.Objects(), o => o.name == "OptionsPanel");
        Play("", "escape", "leave");
        Assert.Equal(1, Time.timeScale);
        Play("60", "escape", "restart", "30");
        // Thirty steps after restart, the overlay is half dark; 35 more and the scene holds a new
        // Technician, while tech still points at the old one.
        Assert.InRange(Find("Overlay").GetComponent<Image>().color.a, 0.4f, 0.6f);
        Play("35");
        Assert.NotSame(tech, Find("Technician"));
        Play("", "escape", "exit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void LevelFadesInFromBlack()
    {
        Image overlay = Find("Overlay").GetComponent<Image>();
        Assert.True(overlay.color.a > 0.9f);
        Play("30");
        // The overlay starts nearly black, is half faded after 30 steps and is gone after 60.
        Assert.InRange(overlay.color.a, 0.4f, 0.6f);
        Play("30");
        Assert.DoesNotContain(Engine.Objects(), o => o.name == "Overlay");
    }

    [Fact]
    public void TutorialMessageShowsWhileTheSteeredRobotStandsInItsZone()
    {
        Text text = Find("TutorialText").GetComponent<Text>();
        Place("Teleporter", 6, 3);
        Play("");
        // An unsteered Teleporter in the zone leaves the text null; steered, it shows the message,
        // and leaving the zone sets the text to empty, not null.
        Assert.Null(text.text);
        Play("4", "");
        Assert.Equal("Left Shift brings the others to you", text.text);
        Place("Teleporter", 6, 0);
        Play("");
        Assert.Equal("", text.text);
        Find("TutorialZone").GetComponent<TutorialMessage>().specificBots.Add(Find("Pusher"));
        Place("Teleporter", 6, 3);
        Play("");
        // With the Pusher listed in specificBots, the Teleporter no longer counts.
        Assert.Equal("", text.text);
    }

    [Fact]
    public void MusicLoopsItsFirstClip()
    {
        Music music = Find("Music").GetComponent<Music>();
        Assert.Same(music.FirstClip, music.MpPlayer.clip);
        Assert.True(music.MpPlayer.loop && music.MpPlayer.isPlaying);
        Assert.Equal(Music.Volume, music.MpPlayer.volume);
    }

    [Fact]
    public void SceneryBobsSpinsAndFollows()
    {
        Transform idle = Find("Idle").transform, tesseract = Find("Tesseract").transform, stack = Find("RobotStack").transform;
        Quaternion spin = tesseract.rotation;
        float height = idle.position.y;
        Play("20");
        Assert.NotEqual(height, idle.position.y);
        // After 20 steps, the Idle object must have moved to a height between 1 and 1.2.
        Assert.InRange(idle.position.y, 1, 1.2f);
        Assert.True(Vector3.Angle(idle.forward, Find("CameraRig").transform.position - idle.position) < 1);
        Assert.NotEqual(spin, tesseract.rotation);
        Place("Freezer", 4, 5);
        Play("60");
        // RobotStack must sit 0.9 above the Freezer, within 0.01, once the Freezer has been placed
        // and 60 steps have run.
        Assert.True(Vector3.Distance(stack.position, Find("Freezer").transform.position + new Vector3(0, 0.9f, 0)) < 0.01f);
        SceneManager.LoadScene("Hub");
        Play("", "");
        height = Find("Aura").transform.position.y;
        Play("20");
        Assert.NotEqual(height, Find("Aura").transform.position.y);
        Assert.InRange(Find("Aura").transform.position.y, 1.15f, 1.35f);
    }
}
