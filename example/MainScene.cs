// The host's part, as the engine's loader would do it: builds the scene "_MainScene" in code, since
// scenes are not written, and plays frames with the inputs held.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
    public static readonly string[] Sounds = { "Amb_WhiteNoise", "Music_Elevator", "GameMusic", "Amb_Whistles", "Amb_BrokenMachine",
        "Sfx_Button", "Sfx_Singularity", "Sfx_Restart", "Sfx_Electric", "Sfx_Lever", "Sfx_Valve" };

    public static void Load()
    {
        Engine.AddScene("_MainScene", Build);
        Engine.Load("_MainScene");
    }

    // Runs frames of 0.02 s for the seconds given, with the named inputs held.
    public static void Play(float seconds, params string[] held)
    {
        for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Engine.Frame(held);
    }

    private static void Build()
    {
        GameObject sound = Make("SoundManager", null, 0, 0);
        foreach (string clip in Sounds) sound.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
        sound.AddComponent<SoundManager>();

        GameObject player = Make("Player", null, 0, 0);
        player.tag = "Player";
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.animator = player.AddComponent<Animator>();
        player.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        Make("Model", player.transform, 0, 0).AddComponent<RotatePlayer>();
        movement.fuseMesh = Make("FuseMesh", player.transform, 0, 0);
        movement.fuseMesh.SetActive(false);

        Trigger<StartButton>(Make("StartButton", null, 1.5f, 0));

        Room buttons = NewRoom("ButtonsRoom");
        ButtonSequence sequence = buttons.gameObject.AddComponent<ButtonSequence>();
        sequence.room = buttons;
        Button[] pressable = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            pressable[i] = Trigger<Button>(Make("Button" + (i + 1), buttons.transform, 1.2f * i - 1.2f, 0));
            pressable[i].index = i + 1;
            Set(pressable[i], "seq", sequence);
            pressable[i].lightButton = pressable[i].gameObject.AddComponent<LightButton>();
            pressable[i].lightButton.pressedColor = new Color(0, 1, 0);
            Make("ButtonLight", pressable[i].transform, 0, 0).AddComponent<Light>().enabled = false;
        }
        sequence.b1 = pressable[0];
        sequence.b2 = pressable[1];
        sequence.b3 = pressable[2];

        Room leverRoom = NewRoom("LeverRoom");
        Lever lever = Trigger<Lever>(Make("Lever", leverRoom.transform, 0, 0));
        lever.room = leverRoom;
        lever.shaft = Make("Shaft", lever.transform, 0, 0).transform;
        lever.disableTime = 1.5f;

        Room valveRoom = NewRoom("ValveRoom");
        Valve valve = Trigger<Valve>(Make("Valve", valveRoom.transform, 0, 0));
        valve.room = valveRoom;
        valve.valve = Make("Wheel", valve.transform, 0, 0).transform;

        Room fuseRoom = NewRoom("FuseRoom");
        Fuse fuse = Trigger<Fuse>(Make("Fuse", fuseRoom.transform, 0, 0));
        fuse.room = fuseRoom;
        fuse.fuse = Make("FuseObject", fuse.transform, 0, 0);

        Room holderRoom = NewRoom("FuseHolderRoom");
        FuseHolder holder = Trigger<FuseHolder>(Make("FuseHolder", holderRoom.transform, 0, 0));
        holder.room = holderRoom;
        holder.placedFuseMesh = Make("PlacedFuse", holder.transform, 0, 0);
        holder.placedFuseMesh.SetActive(false);

        // up from the left end of the lower floor, down from the right end of the upper floor
        NewTeleport("TeleportUp", -7, 0, Make("UpDestination", null, -6, 4), 90);
        NewTeleport("TeleportDown", 7, 4, Make("DownDestination", null, 6, 0), 270);

        GameManager game = Make("GameManager", null, 0, 0).AddComponent<GameManager>();
        game.player = player;
        game.doors = Make("Doors", null, 0, 0);
        game.monitor = Make("Monitor", null, 0, 0).AddComponent<Text>();
        game.titlePanel = Make("TitlePanel", null, 0, 0);
        game.whitescreen = Make("WhiteScreen", null, 0, 0).AddComponent<Image>();
        game.whitescreen.gameObject.SetActive(false);
        game.schwarzTV = Make("TV", null, 0, 0).AddComponent<MeshRenderer>();
        game.schwartz = new Material { name = "Schwartz" };
        Set(game, "rooms", new List<Transform> { buttons.transform, leverRoom.transform, valveRoom.transform, fuseRoom.transform, holderRoom.transform });
    }

    private static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    private static T Trigger<T>(GameObject item) where T : Component, new()
    {
        Collider collider = item.AddComponent<Collider>();
        collider.size = new Vector3(0.5f, 0.5f, 0.5f);
        collider.isTrigger = true;
        return item.AddComponent<T>();
    }

    // The room's light stands beside its lamp, the first child, whose renderer takes the light's colour.
    private static Room NewRoom(string name)
    {
        GameObject made = Make(name, null, 0, 0);
        Make("Lamp", made.transform, 0, 2).AddComponent<MeshRenderer>();
        Room room = made.AddComponent<Room>();
        room.enabled = false;
        room.roomLight = Make("RoomLight", made.transform, 0, 2).AddComponent<Light>();
        room.roomLight.enabled = false;
        return room;
    }

    private static void NewTeleport(string name, float x, float y, GameObject destination, float facing)
    {
        destination.transform.eulerAngles = new Vector3(0, facing, 0);
        Teleport teleport = Trigger<Teleport>(Make(name, null, x, y));
        teleport.Destination = destination.transform;
        teleport.duration = 0.3f;
    }

    // sets a private serialized field, as the loader would
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
