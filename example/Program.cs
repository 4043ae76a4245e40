// Program.cs: the start; loads a scene on the engine stand-in, reads input commands from stdin and prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Last printed state of each renderer. A renderer line is written only when the renderer is
    /// first seen or its state changed, and a renderer dropped from here prints again when it comes
    /// back.
    /// </summary>
    static readonly Dictionary<Renderer, string> shownRenderers = new Dictionary<Renderer, string>();
    /// <summary>
    /// Position, euler angles and scale are kept as formatted strings, so a change too small to
    /// show in the two printed decimals goes unnoticed.
    /// </summary>
    static readonly Dictionary<Transform, string[]> shownTransforms = new Dictionary<Transform, string[]>();

    public static void Main(string[] args)
    {
        // The engine is reset before the scenes are registered and one is loaded. With no argument
        // the game starts in ConfigurableStage.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "ConfigurableStage");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "hold":
                    // With more than two words and a number last, that number is the value. "hold
                    // Player 1 Horizontal -1" holds "Player 1 Horizontal" at -1, while "hold
                    // Player 1" holds "Player" at 1.
                    if (words.Length > 2 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                        Engine.Hold(string.Join(" ", words.Skip(1).Take(words.Length - 2)), value);
                    else
                        Engine.Hold(rest);
                    break;
                case "release": Engine.Release(rest); break;
                case "press": Engine.Press(rest); break;
                case "key": Engine.KeyUp(rest); break;
                // Anything but a whole number makes int.Parse throw a FormatException, which Main
                // does not catch.
                case "pads": Engine.Pads = int.Parse(rest); break;
                // Only wait advances time, and only wait prints a block.
                case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); Print(); break;
                case "gizmos": foreach (var d in Engine.DrawGizmos()) Console.WriteLine("  gizmo " + d); break;
                case "quit": return;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
    }

    /// <summary>
    /// Gives at most two decimals, with a dot in any culture: 1.234f gives "1.23" and 3f gives "3".
    /// </summary>
    static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
    static string V(Vector3 v) => "(" + F(v.x) + "," + F(v.y) + "," + F(v.z) + ")";

    /// <summary>
    /// A LifeBar under HealthBarP1 prints as "HealthBarP1/LifeBar".
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    // One block per wait: scene, time and fade, then draws, banners, changed renderers, moved objects, animations,
    // sounds, log.
    static void Print()
    {
        Console.WriteLine("--- " + Engine.LoadedScene + " t=" + F(Time.time) + " fade=" + F(CameraFade.Alpha));
        foreach (var d in Engine.Draws)
            if (d.Rect.width > 0 && d.Rect.height > 0)
                Console.WriteLine("  draw " + d.Kind + " '" + d.Content + "' [" + F(d.Rect.x) + "," + F(d.Rect.y) + " " + F(d.Rect.width) + "x" + F(d.Rect.height) + "]");

        var objects = Engine.SceneObjects.Where(g => g.activeInHierarchy).ToList();
        foreach (var g in objects)
        {
            var gui = g.GetComponent<GUITexture>();
            if (gui != null && gui.enabled)
                Console.WriteLine("  banner " + g.name + " '" + (gui.texture != null ? gui.texture.name : "") + "' at " + F(g.transform.position.x) + "," + F(g.transform.position.y));
        }

        var seen = new HashSet<Renderer>();
        foreach (var g in objects)
        {
            var r = g.GetComponent<Renderer>();
            if (r == null) continue;
            seen.Add(r);
            var m = r.material;
            // For example, a disabled renderer gives "hidden M 'T' offset _MainTex 0.5,0": the
            // material name (or "-"), its main texture name in quotes, then each texture offset.
            string state = (r.enabled ? "" : "hidden ") + (m == null ? "-" : m.name + (m.mainTexture != null ? " '" + m.mainTexture.name + "'" : "")
                + string.Concat(m.TextureOffsets.Select(o => " offset " + o.Key + " " + F(o.Value.x) + "," + F(o.Value.y))));
            if (!shownRenderers.TryGetValue(r, out var last) || last != state)
                Console.WriteLine("  renderer " + PathOf(g.transform) + ": " + state);
            shownRenderers[r] = state;
        }
        // The keys are copied with ToList, since removing from a dictionary while enumerating it
        // throws.
        foreach (var r in shownRenderers.Keys.Where(r => !seen.Contains(r)).ToList()) shownRenderers.Remove(r);

        // Objects with a camera or a script of src/ whose own position, rotation or scale changed since the last
        // print; the fighters show in the anim lines.
        foreach (var g in objects)
        {
            var t = g.transform;
            // && binds tighter than ||. Objects under a root that has an Animation are skipped,
            // and so is an object with neither a camera nor a script of the game's assembly on
            // itself. The gameObject test drops the children's scripts that
            // GetComponentsInChildren also returns.
            if (t.root.GetComponentsInChildren<Animation>().Length > 0 || g.camera == null
                && !g.GetComponentsInChildren<MonoBehaviour>().Any(c => c.gameObject == g && c.GetType().Assembly == typeof(Level).Assembly))
                continue;
            var state = new[] { V(t.localPosition), V(t.localEulerAngles), V(t.localScale) };
            // The first sighting only records the state. A later change prints the world position,
            // plus rotation or scale only when those parts changed.
            if (shownTransforms.TryGetValue(t, out var before) && !before.SequenceEqual(state))
                Console.WriteLine("  moved " + PathOf(t) + " at " + V(t.position)
                    + (before[1] != state[1] ? " rotation " + V(t.eulerAngles) : "")
                    + (before[2] != state[2] ? " scale " + state[2] : "")
                    + (g.camera != null && g.camera == Camera.main ? " looks " + V(t.rotation * Vector3.forward) : ""));
            shownTransforms[t] = state;
        }
        // Inactive objects are forgotten here, so they count as first seen when they come back.
        foreach (var t in shownTransforms.Keys.Where(t => !objects.Contains(t.gameObject)).ToList()) shownTransforms.Remove(t);

        foreach (var g in objects)
        {
            var a = g.GetComponent<Animation>();
            if (a == null) continue;
            // Written on every wait, whether or not anything changed.
            Console.WriteLine("  anim " + PathOf(g.transform) + " " + (a.playing?.name ?? "-") + " at " + V(g.transform.position));
        }

        foreach (var s in Engine.TakeSounds()) Console.WriteLine("  sound " + s);
        foreach (var e in Engine.TakeEffects()) Console.WriteLine("  effect " + e);
        foreach (var l in Engine.TakeLog()) Console.WriteLine("  log " + l);
    }
}
