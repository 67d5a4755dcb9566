// Stand-in for UnityEngine's Debug, Application, PlayerPrefs, Resources, SceneManager and inspector attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool echo = true;
        public static List<string> history = new List<string>();
        public static void Log(object message) { Write(message?.ToString() ?? "Null"); }
        public static void LogError(object message) { Write("Error: " + message); }
        static void Write(string s) { history.Add(s); if (echo) Console.WriteLine(s); }
    }

    public static class Application
    {
        public static string lastURL;
        /// <summary>
        /// Unlike Unity, which opens the URL in the system browser, this stub only records the URL
        /// in lastURL and logs it.
        /// </summary>
        public static void OpenURL(string url) { lastURL = url; Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> data = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { data[key] = value; }
        public static void SetFloat(string key, float value) { data[key] = value; }
        public static void SetString(string key, string value) { data[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return data.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return data.ContainsKey(key); }
        public static void DeleteAll() { data.Clear(); }
        /// <summary>
        /// Save does nothing in this stub, and values live only in the static dictionary for the
        /// life of the process; Unity writes PlayerPrefs to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) { return assets.TryGetValue(path, out var o) ? o : null; }
    }

    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    /// <summary>
    /// This stub ignores min and max, while Unity's RangeAttribute keeps them in its public min and
    /// max fields.
    /// </summary>
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public Type m_Type; public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene { public string name; public int buildIndex; }

    public static class SceneManager
    {
        static List<(string name, Action builder)> scenes = new List<(string, Action)>();
        static int pending = -1;
        static Scene active;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string name, Action builder) { scenes.RemoveAll(s => s.name == name); scenes.Add((name, builder)); }
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName)
        {
            int i = scenes.FindIndex(s => s.name == sceneName);
            if (i < 0) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return; }
            LoadScene(i);
        }
        /// <summary>
        /// Outside a frame, this stub loads the scene at once. Unity finishes a LoadScene call on
        /// the following frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; if (!Engine.inFrame) LoadPending(); }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int i = pending; pending = -1;
            foreach (var go in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Engine.DoDestroy(go);
            active = new Scene { name = scenes[i].name, buildIndex = i };
            Engine.Build(scenes[i].builder);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            foreach (var go in Engine.objects.ToList()) if (go.activeInHierarchy) go.SendMessage("OnLevelWasLoaded", i, SendMessageOptions.DontRequireReceiver);
        }
        internal static void Reset() { scenes.Clear(); pending = -1; active = default(Scene); sceneLoaded = null; }
    }
}
