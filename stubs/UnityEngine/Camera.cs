// Stand-in for UnityEngine's Camera, Screen, Input and WWW (pinhole camera, host-set input, HttpClient download).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public RenderTexture targetTexture;
        public int renderCount;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180);
            float x = (2 * pos.x / Screen.width - 1) * t * Screen.width / Screen.height;
            float y = (2 * pos.y / Screen.height - 1) * t;
            return new Ray(transform.position, (transform.rotation * new Vector3(x, y, 1)).normalized);
        }

        /// <summary>
        /// Only counts calls here; Unity's Camera.Render draws the scene into the camera's target.
        /// </summary>
        public void Render() { renderCount++; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, host-settable sizes here; in Unity, Screen.width and Screen.height are read-only
        /// and report the actual display or window.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        public static Vector3 mousePosition;

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws an ArgumentException
        /// for an undefined axis.
        /// </summary>
        public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        internal static void EndFrame()
        {
            Array.Clear(down, 0, down.Length);
            Array.Clear(up, 0, up.Length);
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(held, 0, held.Length);
            axes.Clear();
            mousePosition = new Vector3();
        }
    }

    public class WWW
    {
        static HttpClient http = new HttpClient();
        volatile bool done;

        public bool isDone { get { return done; } }
        public bool keepWaiting { get { return !done; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public Texture2D texture { get { return new Texture2D { data = bytes }; } }

        public WWW(string url)
        {
            bytes = new byte[0];
            Task.Run(async () =>
            {
                try
                {
                    string host = Environment.GetEnvironmentVariable("WWW_HOST");
                    if (!string.IsNullOrEmpty(host)) url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
                    HttpResponseMessage r = await http.GetAsync(url);
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    bytes = await r.Content.ReadAsByteArrayAsync();
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
    }
}
