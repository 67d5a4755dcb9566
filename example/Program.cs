// The start: builds the named scene, as Unity's scene files would, and runs the stand-in's frame loop.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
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
        // Each input may end in @SECONDS: it is applied at that simulated second, else at the start.
        var inputs = args.Skip(first).Select(i => i.Split('@')).Select(i => (what: i[0], at: i.Length > 1 ? float.Parse(i[1], CultureInfo.InvariantCulture) : 0)).ToList();
        Debug.echo = false;
        Scenes.Load(scene);
        const float dt = 1f / 60f;
        for (int frame = 1; frame * dt <= seconds + 1e-4f; frame++)
        {
            foreach (var i in inputs.Where(i => i.at <= Time.time + 1e-4f).ToList()) { Apply(i.what); inputs.Remove(i); }
            if (tap && frame % 60 == 1) Input.SetMouseButton(0, true);
            if (tap && frame % 60 == 31) Input.SetMouseButton(0, false);
            Engine.Step(dt);
            Log();
            if (frame % 60 == 0) ShowScreen(Time.time);
        }
    }

    // A name holds that ETC button, as a finger would; Name=value sets that axis; mouse=X,Y puts the pointer;
    // click=NAME presses that UI element; down=NAME holds it and up=NAME lets it go, or lets go of that ETC button;
    // down and up press and release the left mouse button; tap taps each second; seed=N seeds Random.
    static bool tap;
    static void Apply(string i)
    {
        var kv = i.Split('=');
        if (i == "tap") tap = true;
        else if (kv[0] == "seed") UnityEngine.Random.InitState(int.Parse(kv[1]));
        else if (i == "down" || i == "up") Input.SetMouseButton(0, i == "down");
        else if (kv[0] == "mouse")
        {
            var xy = kv[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            Input.mousePosition = new Vector3(xy[0], xy[1], 0);
        }
        else if (kv[0] == "click") { Press(kv[1], true); Press(kv[1], false); }
        else if (kv[0] == "down") Press(kv[1], true);
        else if (kv[0] == "up") { ETCInput.SetButton(kv[1], false); Press(kv[1], false); }
        else if (kv.Length == 2)
        {
            float v = float.Parse(kv[1], CultureInfo.InvariantCulture);
            Input.SetAxis(kv[0], v);
            ETCInput.SetAxis(kv[0], v);
        }
        else ETCInput.SetButton(i, true);
    }

    // As Unity's event system does: each event goes to the nearest object up the hierarchy that handles it;
    // a press sends pointer down, a release pointer up, then click.
    static void Press(string name, bool down)
    {
        var go = GameObject.Find(name);
        var data = new PointerEventData(EventSystem.current);
        if (down) Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
        else
        {
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
        }
    }
    static void Send<T>(GameObject go, Action<T> send)
    {
        for (var t = go?.transform; t != null; t = t.parent)
        {
            var handlers = t.GetComponents<MonoBehaviour>().Where(b => b.isActiveAndEnabled).OfType<T>().ToList();
            if (handlers.Count == 0) continue;
            handlers.ForEach(send);
            return;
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
