// Runs the game on the stand-in engine: each line on standard input is "SECONDS [NAME...]", played
// as frames of 0.02 s with the named inputs held (Fire1, Left, Right, P, Escape), then one status
// line. An optional first argument seeds Random.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Engine.Loaded += PrintLayout;
        MainScene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            MainScene.Play(float.Parse(words[0], CultureInfo.InvariantCulture), words.Skip(1).ToArray());
            PrintStatus();
        }
    }

    private static void PrintLayout()
    {
        Console.WriteLine("scene _MainScene loaded");
        foreach (Room room in UnityEngine.Object.FindObjectsOfType<Room>())
            Console.WriteLine($"  room {room.gameObject.name} at {room.transform.position}");
        foreach (ItemInteraction item in UnityEngine.Object.FindObjectsOfType<ItemInteraction>())
            Console.WriteLine($"  item {item.gameObject.name} at {item.transform.position}");
    }

    private static void PrintStatus()
    {
        PlayerMovement player = UnityEngine.Object.FindObjectsOfType<PlayerMovement>()[0];
        string solved = string.Join(",", UnityEngine.Object.FindObjectsOfType<Room>().Where(r => r.IsSolved).Select(r => r.gameObject.name));
        string playing = string.Join(",", SoundManager.instance.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name));
        Console.WriteLine($"t={Time.time:F2} monitor=\"{UnityEngine.Object.FindObjectsOfType<GameManager>()[0].monitor.text}\" player={player.transform.position} " +
            $"fuse={(player.hasFuse ? "yes" : "no")} solved=[{solved}] playing=[{playing}]");
    }
}
