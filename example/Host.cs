// The start: builds the menu or the level scene and plays it from typed lines, in frames of 0.02 s,
// doing what Unity and the player's hands would. At the end the stored settings are saved, as Unity
// does on quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;

public static class Host
{
    public const float Step = 0.02f;
    static readonly Dictionary<EnemyAI, int> attackFrames = new Dictionary<EnemyAI, int>();

    public static void Main(string[] args)
    {
        if (args.Length == 1 && args[0] == "menu")
            Scenes.Menu();
        else if (args.Length == 2 && args[0] == "level")
            Scenes.Level(int.Parse(args[1]));
        else
        {
            Console.WriteLine("usage: menu | level N");
            return;
        }
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
        PlayerPrefs.Save();
    }

    public static void Play(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step); i++)
        {
            World.Frame(Step);
            AnimationEvents();
        }
    }

    // The events in the clips, which the stand-in's animations don't fire: a bite each second of an
    // enemy's attack, a melee swing's hit when it starts and the walk again when it ends.
    static void AnimationEvents()
    {
        foreach (var enemy in World.Live.Select(g => g.GetComponent<EnemyAI>()).Where(e => e))
        {
            var frames = attackFrames[enemy] = enemy.GetComponent<Animator>().GetBool("Attack") ? attackFrames.GetValueOrDefault(enemy) + 1 : 0;
            if (frames > 0 && frames % 50 == 0)
                enemy.Damage();
        }
        foreach (var melee in World.Live.Select(g => g.GetComponent<MeleeWeapon>()).Where(m => m))
        {
            var swing = new[] { melee.damage1, melee.damage2 }.FirstOrDefault(c => c.name == melee.animation.playing);
            if (swing == null)
                continue;
            if (melee.animation.since == Time.time)
                melee.HitTracker();
            else if (Time.time >= melee.animation.since + swing.length)
                melee.NormalState();
        }
    }

    // One typed line; every line but wait and show is followed by one frame.
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        var player = GameObject.FindGameObjectWithTag("Player");
        try
        {
            switch (w[0])
            {
                case "wait": Play(Number(w[1])); return;
                case "show": Show(); return;
                case "enter": Touch("OnTriggerEnter", GameObject.Find(w[1])); break;
                case "exit": Touch("OnTriggerExit", GameObject.Find(w[1])); break;
                case "particle": GameObject.Find(w[1]).SendMessage("OnParticleCollision", player); break;
                case "go": player.transform.position = new Vector3(Number(w[1]), player.transform.position.y, Number(w[2])); break;
                case "look": player.transform.LookAt(new Vector3(Number(w[1]), player.transform.position.y, Number(w[2]))); break;
                case "axis": CrossPlatformInputManager.SetAxis(w[1], Number(w[2])); break;
                case "slider": GameObject.Find(w[1]).GetComponent<Slider>().value = Number(w[2]); break;
                case "set":
                    var (target, field) = Find(w[1]);
                    var f = target.GetType().GetField(field);
                    f.SetValue(target, Convert.ChangeType(w[2], f.FieldType, CultureInfo.InvariantCulture));
                    break;
                default:
                    var (script, name) = Find(w[0]);
                    var m = script.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == w.Length - 1);
                    m.Invoke(script, m.GetParameters().Select((p, i) => Convert.ChangeType(w[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                    break;
            }
            Play(Step);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(line + ": " + e.InnerException.Message);
        }
        catch (Exception)
        {
            Console.WriteLine("can't read: " + line);
        }
    }

    // The player walks into or out of a trigger: both get the message with the other's collider.
    public static void Touch(string message, GameObject trigger)
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        trigger.SendMessage(message, player.GetComponent<Collider>());
        player.SendMessage(message, trigger.GetComponent<Collider>());
    }

    // "Type.member": the scene's active component of that type, and the member's name.
    static (UnityEngine.Object, string) Find(string typeAndMember)
    {
        var parts = typeAndMember.Split('.');
        return (UnityEngine.Object.FindObjectOfType(typeof(Shop).Assembly.GetType(parts[0], true)), parts[1]);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Show()
    {
        foreach (var g in World.Live)
        {
            if (g.GetComponent<Text>())
                Console.WriteLine(g.name + ": " + g.GetComponent<Text>().text);
            if (g.GetComponent<Slider>())
                Console.WriteLine(g.name + ": " + g.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture));
            if (g.GetComponent<Image>() || g.GetComponent<Button>())
                Console.WriteLine(g.name);
            if (g.tag != "Untagged")
                Console.WriteLine(g.name + " (" + g.tag + ") at " + g.transform.position);
        }
    }
}
