// The host's part, which Unity plays in the real game: makes each scene's objects with the fields
// that the Inspector would set, and runs frames on the engine's stand-in from typed input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    static GameObject completion;
    static readonly Dictionary<string, string> keyNames = new Dictionary<string, string> { { "shift", "leftshift" }, { "rmb", "mouse1" } };

    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            Step(line);
        }
    }

    // Makes the object kept across scene loads, once, and loads the Hub.
    public static void Start()
    {
        SceneManager.scenes["Hub"] = Hub;
        SceneManager.scenes["Strings"] = Strings;
        if (completion == null)
        {
            completion = Obj("Completion", 0, 0, 0);
            completion.AddComponent<OverallCompletion>();
            GameObject handler = Obj("audioHandler", 0, 0, 0);
            handler.transform.parent = completion.transform;
            completion.AddComponent<AudioToggler>().audioHandler = handler;
            AudioManager manager = handler.AddComponent<AudioManager>();
            manager.completionHandler = completion;
            GameObject[] tracks = new[] { "Strings", "Drums", "Winds", "Brass" }.Select(name =>
            {
                GameObject track = Obj(name, 0, 0, 0);
                track.transform.parent = handler.transform;
                AudioSource source = track.AddComponent<AudioSource>();
                source.loop = true;
                source.volume = 0;
                source.Play();
                return track;
            }).ToArray();
            manager.stringsObject = tracks[0];
            manager.drumsObject = tracks[1];
            manager.windsObject = tracks[2];
            manager.brassObject = tracks[3];
        }
        SceneManager.LoadScene("Hub");
        Step("");
        Step("");
    }

    // One line of input: "[N] key ...", "mousex V", "click X Y", a menu button, or "show". A lone
    // number above 4 is that many frames with no key; 1 to 4 alone are keys.
    public static void Step(string line)
    {
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && int.TryParse(words[0], out int count) && (words.Count > 1 || count > 4))
        {
            frames = count;
            words.RemoveAt(0);
        }
        string command = words.FirstOrDefault();
        OptionsMenu menu = Engine.Objects().Select(o => o.GetComponent<OptionsMenu>()).FirstOrDefault(m => m != null && m.options.activeSelf);
        if (command == "mousex")
        {
            Input.axes["Mouse X"] = float.Parse(words[1]);
        }
        else if (command == "click")
        {
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            Engine.Frame(new[] { "mouse0" });
        }
        else if (command == "show")
        {
            Show();
        }
        else if (menu != null && command == "leave")
        {
            menu.leave();
        }
        else if (menu != null && command == "restart")
        {
            menu.restart();
        }
        else if (menu != null && command == "exit")
        {
            menu.exitGame();
        }
        else
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(words.Select(key => keyNames.TryGetValue(key, out string name) ? name : key));
            }
        }
    }

    static void Show()
    {
        PlayerManager manager = Engine.Objects().Select(o => o.GetComponent<PlayerManager>()).FirstOrDefault(m => m != null);
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}, steering {manager?.currentPlayer.name}");
        foreach (GameObject o in Engine.Objects())
        {
            string line = $"  {o.name} {o.transform.position}";
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            AudioSource audio = o.GetComponent<AudioSource>();
            MeshRenderer mesh = o.GetComponent<MeshRenderer>();
            line += text == null ? "" : $" text \"{text.text}\"";
            line += image == null ? "" : $" alpha {image.color.a:0.00}";
            line += audio == null ? "" : $" volume {audio.volume}{(audio.isPlaying ? " playing" : "")}";
            line += mesh == null ? "" : $" offset {string.Join(" ", mesh.material.vectors.Values)}";
            Console.WriteLine(line);
        }
    }

    static GameObject Obj(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.transform.parent = parent;
        return o;
    }

    // An object with a box collider, its size in x, y and z.
    static GameObject Box(string name, float x, float y, float z, float sx, float sy, float sz, string tag = "Untagged", Transform parent = null)
    {
        GameObject o = Obj(name, x, y, z, parent);
        o.tag = tag;
        o.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
        return o;
    }

    static T Robot<T>(string name, float x, PlayerManager manager, bool steered) where T : MonoBehaviour, new()
    {
        GameObject bot = Box(name, x, 0.45f, 0, 0.9f, 0.9f, 0.9f, "Bot");
        bot.AddComponent<Rigidbody>();
        T ability = bot.AddComponent<T>();
        ability.enabled = steered;
        bot.AddComponent<PlayerMovement>().specialscript = ability;
        GameObject chassis = Obj("Chassis", x, 0.45f, 0, bot.transform);
        foreach (bool right in new[] { false, true })
        {
            GameObject track = Obj(right ? "TrackRight" : "TrackLeft", x + (right ? 0.4f : -0.4f), 0.15f, 0, chassis.transform);
            track.AddComponent<MeshRenderer>();
            Trackanim anim = track.AddComponent<Trackanim>();
            anim.right = right;
            anim.manager = manager;
        }
        if (steered)
        {
            // The camera rig: CameraScript follows the robot, the camera looks 45 degrees down at it.
            GameObject rig = Obj("CameraRig", x, 0.45f, 0);
            rig.AddComponent<TrailRenderer>();
            rig.AddComponent<CameraScript>().currentRobot = bot;
            GameObject camera = Obj("Main Camera", x, 3.45f, -2.5f, rig.transform);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.localEulerAngles = new Vector3(45, 0, 0);
            manager.referencePoint = rig;
            manager.currentPlayer = bot;
        }
        return ability;
    }

    static TechBot Technician(PlayerManager manager)
    {
        TechBot tech = Robot<TechBot>("Technician", 0, manager, true);
        tech.gameObject.AddComponent<AudioSource>();
        tech.completionManager = completion;
        return tech;
    }

    static void Music()
    {
        GameObject o = Obj("Music", 0, 0, 0);
        Music music = o.AddComponent<Music>();
        music.MpPlayer = o.AddComponent<AudioSource>();
        music.FirstClip = new AudioClip { name = "Theme" };
    }

    static void Hub()
    {
        Box("Floor", 0, -0.5f, 0, 40, 1, 40);
        PlayerManager manager = Obj("PlayerManager", 0, 0, 0).AddComponent<PlayerManager>();
        Technician(manager);
        GameObject portal = Box("Portal", 0, 0.5f, 3, 1, 1, 1);
        portal.GetComponent<BoxCollider>().isTrigger = true;
        portal.AddComponent<SceneTrans>().Scenename = "Strings";
        Obj("Aura", 0, 1.5f, 3, portal.transform).AddComponent<PortalAuraFloat>();
        Music();
    }

    static door Door(string name, float x, float z)
    {
        GameObject o = Obj(name, x, 0, z);
        door d = o.AddComponent<door>();
        d.left = Box(name + "Left", x - 0.5f, 1, z, 1, 2, 0.2f, "Untagged", o.transform);
        d.right = Box(name + "Right", x + 0.5f, 1, z, 1, 2, 0.2f, "Untagged", o.transform);
        d.toOpen = 1;
        return d;
    }

    static GameObject Block(string name, float x, float z)
    {
        GameObject block = Box(name, x, 0.5f, z, 1, 1, 1, "Grabbable");
        block.AddComponent<Rigidbody>();
        return block;
    }

    static void Strings()
    {
        Box("Floor", 0, -0.5f, 0, 40, 1, 40);
        PlayerManager manager = Obj("PlayerManager", 0, 0, 0).AddComponent<PlayerManager>();
        TechBot tech = Technician(manager);
        PickupBot pusher = Robot<PickupBot>("Pusher", 2, manager, false);
        FreezeBot freezer = Robot<FreezeBot>("Freezer", 4, manager, false);
        TeleportBot teleporter = Robot<TeleportBot>("Teleporter", 6, manager, false);

        Block("Block", 2, 3);
        GameObject tesseract = Block("Tesseract", 9, 3);
        tesseract.AddComponent<RandomSpin>();
        Block("Block2", 11, 3);
        pusher.Tesseract = tesseract;
        teleporter.Tesseract = tesseract;
        teleporter.Pushy = pusher.gameObject;

        // The technician's devices: the lever ahead, the teleport button to its left, the exit behind it.
        Box("Lever", 0, 0.5f, 3, 1, 1, 1, "Interactable").AddComponent<DoorOpen>().door = Door("LeverDoor", 0, 6).gameObject;
        Box("Plate", 2, -0.05f, 6, 1, 0.1f, 1).AddComponent<DoorOpenPressurePlate>().door = Door("PlateDoor", 2, 9).gameObject;
        door doubleDoor = Door("DoubleDoor", 10, 9);
        DoorDoublePressurePlate first = Box("DoublePlate1", 9, -0.05f, 6, 1, 0.1f, 1).AddComponent<DoorDoublePressurePlate>();
        DoorDoublePressurePlate second = Box("DoublePlate2", 11, -0.05f, 6, 1, 0.1f, 1).AddComponent<DoorDoublePressurePlate>();
        first.door = second.door = doubleDoor.gameObject;
        first.other = second.gameObject;
        second.other = first.gameObject;

        GameObject battery = Block("Battery", -3, 3);
        Battery charge = battery.AddComponent<Battery>();
        charge.BatteryStation = Obj("BatteryStation", -3, 0.5f, 6);
        charge.door = Door("BatteryDoor", -3, 9).gameObject;
        charge.intro = true;

        GameObject fence = Obj("Fence", -6, 0, 6);
        fence.AddComponent<Fence>();
        for (int i = -1; i <= 1; i++)
        {
            Box("FencePiece", -6 + i, 0.5f, 6, 1, 1, 0.2f, "Untagged", fence.transform);
        }
        Box("FenceButton", -6, 0.5f, 3, 1, 1, 1, "Interactable").AddComponent<FenceButton>().Fence = fence;

        Telepad padA = Box("TelepadA", 4, -0.05f, 3, 1, 0.1f, 1).AddComponent<Telepad>();
        Telepad padB = Box("TelepadB", 4, -0.05f, -3, 1, 0.1f, 1).AddComponent<Telepad>();
        padA.Telepad2 = padB.gameObject;
        padB.Telepad2 = padA.gameObject;
        TeleportButton button = Box("TeleportButton", -3, 0.5f, 0, 1, 1, 1, "Interactable").AddComponent<TeleportButton>();
        TeleporterPlate plate = Box("TeleporterPlate", 4, -0.05f, 6, 1, 0.1f, 1).AddComponent<TeleporterPlate>();
        button.teleporter = plate.teleporter = padA.gameObject;
        button.teleporter2 = plate.teleporter2 = padB.gameObject;

        GameObject exit = Box("ExitPortal", 0, 0.5f, -3, 1, 1, 1, "Teleportable");
        exit.GetComponent<BoxCollider>().isTrigger = true;
        exit.AddComponent<SceneTrans>().Scenename = "Hub";

        GameObject ui = Obj("Canvas", 0, 0, 0);
        GameObject hint = Box("TutorialZone", 6, 0.5f, 3, 1, 1, 1);
        hint.GetComponent<BoxCollider>().isTrigger = true;
        TutorialMessage message = hint.AddComponent<TutorialMessage>();
        message.tutorialText = Obj("TutorialText", 0, 0, 0, ui.transform).AddComponent<Text>();
        message.playerManager = manager.gameObject;
        message.tutorialMessage = "Left Shift brings the others to you";

        GameObject overlay = Obj("Overlay", 0, 0, 0, ui.transform);
        overlay.AddComponent<Image>();
        overlay.AddComponent<FadeToBlack>().img = overlay;
        OptionsMenu menu = Obj("OptionsMenu", 0, 0, 0, ui.transform).AddComponent<OptionsMenu>();
        menu.options = Obj("OptionsPanel", 0, 0, 0, menu.transform);
        menu.fadeToBlack = overlay;

        CameraScript camera = manager.referencePoint.GetComponent<CameraScript>();
        camera.door = charge.door;
        Obj("Idle", -3, 1, -3).AddComponent<Idle>().up = Vector3.up;
        Obj("RobotStack", 4, 1.35f, 0).AddComponent<RobotStack>().lower = freezer.gameObject;
        Obj("Telebox", -6, 0.5f, -3).AddComponent<Telebox>();
        Music();
    }
}
