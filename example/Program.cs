/*
 * Drives the game from the console in place of a player and a screen. The constructor fills the
 * scene list, seeds Random, clears the quit flag and loads the menu, in that order, because
 * loading calls a registered builder. Main prints one status and then passes each input line to
 * Run until Engine.quit is set or input ends. Run turns the line into held keys or a button call,
 * runs frames through Engine.Frame and answers with Status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Does the engine's part: starts at the menu, reads typed commands as the player's keys, runs the
/// frames and prints what the screen shows.
/// </summary>
public class Host
{
    const string Help = "commands: left, right, up, down, jump, attack, cancel, submit (joined with +, then a frame count), wait N, play, menu, quit";
    /// <summary>
    /// Left and right share one axis. In "left+right", Hold sets -1 and then 1, so right wins;
    /// "up+down" works the same way.
    /// </summary>
    static readonly Dictionary<string, (string axis, float value)> axes = new Dictionary<string, (string, float)>
    {
        ["left"] = ("Horizontal", -1), ["right"] = ("Horizontal", 1), ["up"] = ("Vertical", 1), ["down"] = ("Vertical", -1),
    };
    static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
    {
        ["jump"] = "Jump", ["attack"] = "Attack", ["cancel"] = "Cancel", ["submit"] = "Submit",
    };

    public Host()
    {
        Scenes.Register();
        UnityEngine.Random.InitState(7);
        // quit is static and outlives a Host, so it is cleared before the first scene loads.
        Engine.quit = false;
        // No frame is running here, so the menu is built at once, before Main prints its first
        // status.
        SceneManager.LoadScene(0);
    }

    public static void Main()
    {
        Host host = new Host();
        Console.WriteLine(host.Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Run(line));
        }
    }

    /// <summary>Carries out one typed command and returns what the screen shows then.</summary>
    public string Run(string line)
    {
        string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return Help;
        }
        int frames = 1;
        // A lone word keeps frames at 1. A second word must parse as a count of 0 or more, so
        // "right 30" holds for 30 frames, while "right -1" or "right x" gives the help text.
        if (words.Length > 2 || (words.Length == 2 && !int.TryParse(words[1], out frames)) || frames < 0)
        {
            return Help;
        }
        if (words[0] == "wait")
        {
            Frames(frames);
        }
        else if (words[0] == "play" || words[0] == "menu" || words[0] == "quit")
        {
            // Searches objects still in the scene whether shown or hidden, so in the level the
            // hidden Win object's UIScript answers. Any count word is ignored for these commands.
            UIScript ui = Engine.objects.Where(o => o.inScene).Select(o => o.GetComponent<UIScript>()).FirstOrDefault(u => u != null);
            if (ui == null)
            {
                return "no " + words[0] + " button here";
            }
            switch (words[0])
            {
                case "play": ui.PlayGame(); break;
                case "menu": ui.LoadMenu(); break;
                default: ui.QuitGame(); break;
            }
            Frames(1);
        }
        else
        {
            string[] keys = words[0].Split('+');
            // One unknown key rejects the whole command before anything is pressed.
            if (keys.Any(k => !axes.ContainsKey(k) && !buttons.ContainsKey(k)))
            {
                return Help;
            }
            // Keys stay held for the whole count, and the extra frame after release lets scripts
            // see it, so "jump+right 10" runs 11 frames.
            Hold(keys, true);
            Frames(frames);
            Hold(keys, false);
            Frames(1);
        }
        return Status();
    }

    static void Hold(string[] keys, bool down)
    {
        foreach (string key in keys)
        {
            if (axes.TryGetValue(key, out var axis))
            {
                CrossPlatformInputManager.SetAxis(axis.axis, down ? axis.value : 0);
            }
            else if (down)
            {
                CrossPlatformInputManager.SetButtonDown(buttons[key]);
            }
            else
            {
                CrossPlatformInputManager.SetButtonUp(buttons[key]);
            }
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    static string Label(string path)
    {
        string[] names = path.Split('/');
        // The first name is looked up among the shown objects of the scene and each later name
        // among the children; any missing step gives "-".
        Transform t = GameObject.Find(names[0])?.transform;
        foreach (string name in names.Skip(1))
        {
            t = t?.Find(name);
        }
        return t?.GetComponent<Text>()?.text ?? "-";
    }

    /// <summary>The scene, the hero, the UI's texts and gauge, and what changed since the last status.</summary>
    public string Status()
    {
        if (Engine.quit)
        {
            return "quit";
        }
        // Repeats fold into one entry in first-seen order, so three "removed Gem" read "removed
        // Gem x3". On the menu they are taken and then dropped.
        string changes = string.Join(", ", Engine.TakeChanges().GroupBy(c => c).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
        if (Engine.sceneIndex == 0)
        {
            return "scene 0 (menu): play, quit";
        }
        GameObject albus = GameObject.Find("Albus");
        string hero = albus == null ? "Albus gone" : "Albus " + (Vector2)albus.transform.position;
        float charge = GameObject.Find("Charge")?.transform.Find("Bar").GetComponent<Image>().fillAmount ?? 0;
        return $"scene 1 | {hero} | health {Label("HealthBar/Bar/Text")} | gems {Label("Gems/Text")} | grenades {Label("Grenades/Text")} | charge {charge:F2}"
            + (changes.Length > 0 ? "\n  " + changes : "");
    }
}
