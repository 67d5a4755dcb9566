// The start: builds the named scene, as Unity's scene files would, and runs the stand-in's frame loop.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "disk";
        float seconds = 10;
        int first = 1;
        if (args.Length > 1 && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) first = 2;
        else seconds = 10;
        var inputs = args.Skip(first).ToArray();
        Scenes.Load(scene);
        Debug.echo = false;
        Hold(inputs);
        bool tap = inputs.Contains("tap");
        const float dt = 1f / 60f;
        for (int frame = 1; frame * dt <= seconds + 1e-4f; frame++)
        {
            if (tap && frame % 60 == 1) Input.SetMouseButton(0, true);
            if (tap && frame % 60 == 31) Input.SetMouseButton(0, false);
            Engine.Step(dt);
            Log();
            if (frame % 60 == 0) ShowScreen(Time.time);
        }
    }

    // Each input is held for the whole run, as a finger would: a name holds that ETC button, Name=value sets that axis.
    public static void Hold(string[] inputs)
    {
        foreach (var i in inputs.Where(i => i != "tap"))
        {
            var kv = i.Split('=');
            if (kv.Length == 2)
            {
                float v = float.Parse(kv[1], CultureInfo.InvariantCulture);
                Input.SetAxis(kv[0], v);
                ETCInput.SetAxis(kv[0], v);
            }
            else ETCInput.SetButton(i, true);
        }
    }

    // The console, with repeated lines collapsed as Unity's console does.
    static int shown, repeats;
    static string last;
    static void Log()
    {
        for (; shown < Debug.history.Count; shown++)
        {
            if (Debug.history[shown] == last) { repeats++; continue; }
            Flush();
            Console.WriteLine(last = Debug.history[shown]);
        }
    }
    static void Flush()
    {
        if (repeats > 0) Console.WriteLine("  (x" + (repeats + 1) + ")");
        repeats = 0;
    }

    // What the screen shows: the text of the visible Text components.
    public static void ShowScreen(float t)
    {
        Flush();
        last = null;
        var texts = UnityEngine.Object.FindObjectsOfType<Text>().Where(x => x.enabled && !string.IsNullOrEmpty(x.text)).Select(x => x.name + ": " + x.text);
        Console.WriteLine("[" + Math.Round(t) + "s] " + string.Join(" | ", texts));
    }
}
