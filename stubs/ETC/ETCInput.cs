// Stand-in for the touch-controls input package (ETCInput, ETCBase, ETCButton): state the host sets.
using System.Collections.Generic;
using UnityEngine;

public class ETCInput : MonoBehaviour
{
    /// <summary>
    /// These states change only through the host calls below, not through touches on on-screen
    /// controls as in the touch-controls package.
    /// </summary>
    static readonly Dictionary<string, bool> held = new Dictionary<string, bool>();
    static readonly HashSet<string> down = new HashSet<string>();
    static readonly HashSet<string> up = new HashSet<string>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    // host
    public static void SetButton(string name, bool pressed)
    {
        bool was;
        held.TryGetValue(name, out was);
        if (pressed && !was) down.Add(name);
        if (!pressed && was) up.Add(name);
        held[name] = pressed;
    }

    public static void SetAxis(string name, float value) { axes[name] = value; }

    public static void EndFrame() { down.Clear(); up.Clear(); }

    public static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); }

    static bool Deactivated(string name)
    {
        foreach (ETCButton b in Object.FindObjectsOfType<ETCButton>())
            if (!b.activated && b.buttonName == name) return true;
        return false;
    }

    public static float GetAxis(string axisName)
    {
        float v;
        return axes.TryGetValue(axisName, out v) ? v : 0f;
    }

    public static bool GetButton(string buttonName)
    {
        bool v;
        return held.TryGetValue(buttonName, out v) && v && !Deactivated(buttonName);
    }

    public static bool GetButtonDown(string buttonName)
    {
        return down.Contains(buttonName) && !Deactivated(buttonName);
    }

    public static bool GetButtonUp(string buttonName)
    {
        return up.Contains(buttonName) && !Deactivated(buttonName);
    }

    public static float GetButtonValue(string buttonName)
    {
        if (GetButton(buttonName)) return 1f;
        foreach (ETCButton b in Object.FindObjectsOfType<ETCButton>()) if (b.buttonName == buttonName) return 0f;
        return held.ContainsKey(buttonName) ? 0f : -1f;
    }
}

public abstract class ETCBase : MonoBehaviour
{
    public bool activated { get; set; } = true;
}

public class ETCButton : ETCBase
{
    public string buttonName;
}
