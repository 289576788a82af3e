using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes from typed lines, with stored settings kept apart from the player's.
public abstract class Play
{
    protected Play()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.UseFile(Path.Combine(Path.GetTempPath(), "tests-playerprefs.txt"));
        PlayerPrefs.DeleteAll();
    }

    protected static void Menu(params string[] lines)
    {
        Scenes.Menu();
        Run(lines);
    }

    // The menu comes first, as for the player: it stores the starting weapon and levels.
    protected static void Level(int level, params string[] lines)
    {
        Scenes.Menu();
        Scenes.Level(level);
        Run(lines);
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Host.Run(line);
    }

    protected static string Printed(params string[] lines)
    {
        var screen = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        Run(lines);
        Console.SetOut(screen);
        return printed.ToString();
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static bool Shows(string name) => GameObject.Find(name);
    protected static GameObject[] All(string name) => World.Live.Where(g => g.name == name).ToArray();
    protected static GameObject[] Enemies() => All("Enemy(Clone)");
    // Two enemies can spawn at one point; this one stands alone.
    protected static GameObject LoneEnemy() => Enemies().First(e => Enemies().Count(o => Vector3.Distance(o.transform.position, e.transform.position) < 5) == 1);
    protected static AudioSource Heartbeat() => GameObject.Find("hearth").GetComponent<AudioSource>();
}
