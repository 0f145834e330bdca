/*
 * Runs the game as a console loop. Main registers the scenes, starts the engine at scene 0 and
 * lets 0.1 seconds of frames pass, then turns each typed line into a click, a pointer move, a key
 * press or a wait. Every command ends in Run, which steps whole frames of Engine.FrameTime and
 * then calls Show. Show prints new reports, the visible objects of the current scene with numbers,
 * and the sounds playing. s_listing is shared between Show and Main, so the numbers a player types
 * refer to the listing printed last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It loads the scenes, runs the frames, takes the player's
/// clicks and keys as typed lines and prints what the screen shows.
/// </summary>
public static class Program
{
    static List<GameObject> s_listing = new List<GameObject>();
    static int s_nReported;

    public static void Main()
    {
        Console.WriteLine("Lines: click N|name, point N|name, key N|Escape, wait SECONDS");
        Scenes.Register();
        Engine.Start(0);
        Run(0.1f);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps names with spaces whole: "click Main Menu"
            // gives the argument "Main Menu".
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "click":
                case "point":
                    // A number picks from the last listing only when it is in range. Otherwise the
                    // text is matched against live object names, so with three objects listed
                    // "click 7" looks for an object named 7.
                    GameObject target = int.TryParse(arg, out int n) && n >= 1 && n <= s_listing.Count
                        ? s_listing[n - 1] : Engine.Objects.FirstOrDefault(g => g.name == arg);
                    if (target == null)
                    {
                        Console.WriteLine("nothing called " + arg);
                        continue;
                    }
                    if (words[0] == "click")
                        Engine.Click(target);
                    else
                        Engine.Point(target);
                    // The press lasts one frame, since Engine.Frame clears it. The other two
                    // frames let what it started run before the screen is printed.
                    Run(3 * Engine.FrameTime);
                    break;
                case "key":
                    // Case is ignored, so "escape" works. A numeric string also parses, as that
                    // enum value.
                    if (!Enum.TryParse(arg, true, out KeyCode key))
                    {
                        Console.WriteLine("no key " + arg);
                        continue;
                    }
                    Engine.Press(key);
                    Run(3 * Engine.FrameTime);
                    break;
                case "wait":
                    // Invariant culture makes "0.5" read as half a second everywhere. Text that
                    // does not parse waits 1 second, which is 50 frames.
                    Run(float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 1);
                    break;
                default:
                    Console.WriteLine("click N|name, point N|name, key N|Escape, wait SECONDS");
                    continue;
            }
        }
    }

    static void Run(float seconds)
    {
        // The 0.001 margin keeps float drift from adding a frame. For example, Run(0.1f) steps at
        // t = 0, 0.02, 0.04, 0.06 and 0.08, which is five frames.
        for (float t = 0; t < seconds - 0.001f && !Engine.HasQuit; t += Engine.FrameTime)
            Engine.Frame();
        Show();
    }

    static void Show()
    {
        foreach (string report in Engine.Reports.Skip(s_nReported))
            Console.WriteLine("[" + report + "]");
        s_nReported = Engine.Reports.Count;
        if (Engine.HasQuit)
            return;

        Console.WriteLine("== " + Engine.SceneName + " ==");
        // Only objects with a visible image are listed, in engine order, so a number can mean
        // another object after the next listing.
        s_listing = Engine.Objects.Where(g => Image(g) != null).ToList();
        for (int i = 0; i < s_listing.Count; i++)
            Console.WriteLine(string.Format("{0,3}. {1} [{2}] at {3}", i + 1, s_listing[i].name, Image(s_listing[i]), s_listing[i].transform.position));
        IEnumerable<string> sounds = Engine.Objects.SelectMany(g => g.GetComponent<AudioSource>()?.Sounding ?? new AudioClip[0]).Select(c => c.name);
        Console.WriteLine("sound: " + string.Join(", ", sounds.DefaultIfEmpty("none")) + " (volume " + AudioListener.volume + ")");
    }

    // What the screen shows of an object: its texture or its sprite, if it is seen.
    static string Image(GameObject g)
    {
        GUITexture gui = g.GetComponent<GUITexture>();
        // A GUITexture counts only when enabled, textured and not fully transparent. Otherwise the
        // sprite is tried.
        if (gui != null && gui.enabled && gui.texture != null && gui.color.a > 0)
            return gui.texture.name;
        SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
        return sprite != null && sprite.isVisible && sprite.sprite != null ? sprite.sprite.name : null;
    }
}
