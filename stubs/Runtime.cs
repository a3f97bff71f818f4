// Stand-in for Unity's runtime services (UnityEngine): Time, Screen, Input, Application, Handheld
// and Debug. The host feeds Screen and Input and reads what was logged, loaded, opened or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
        internal static void Reset() { time = deltaTime = 0; timeScale = 1; frameCount = 0; }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static ScreenOrientation orientation { get; set; }
        public static bool fullScreen { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum KeyCode { Escape = 27, R = 114, T = 116, X = 120, Z = 122, Mouse0 = 323, Mouse1 = 324 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static Vector3 lastMouse;

        /// <summary>The pointer in pixels, origin bottom left; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>The host presses or releases a key or mouse button for the coming frames.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        /// <summary>
        /// Only the few names in this KeyCode enum parse. Unity key names such as "space" or "mouse
        /// 0" throw here instead of being read.
        /// </summary>
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyUp(string name) => GetKeyUp(Enum.Parse<KeyCode>(name, true));

        public static bool GetButton(string buttonName) => buttonName switch
        {
            "Fire1" => GetKey(KeyCode.Mouse0),
            "Fire2" => GetKey(KeyCode.Mouse1),
            _ => throw new ArgumentException("Input Button " + buttonName + " is not setup."),
        };

        /// <summary>
        /// These axes give the raw change in pixels since the last frame. Unity's default Mouse X
        /// and Mouse Y axes scale the movement by a sensitivity, so the values differ.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Mouse X" => mousePosition.x - lastMouse.x,
            "Mouse Y" => mousePosition.y - lastMouse.y,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup."),
        };

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        internal static void EndFrame()
        {
            before = new HashSet<KeyCode>(held);
            lastMouse = mousePosition;
        }

        internal static void Reset()
        {
            held.Clear(); before.Clear();
            mousePosition = lastMouse = Vector3.zero;
        }
    }

    /// <summary>Level loads, quits and opened addresses are recorded here for the host.</summary>
    public static class Application
    {
        public static readonly List<string> requests = new List<string>();
        public static void LoadLevel(int index) => requests.Add("LoadLevel " + index);
        public static void LoadLevel(string name) => requests.Add("LoadLevel " + name);
        public static void Quit() => requests.Add("Quit");
        public static void OpenURL(string url) => requests.Add("OpenURL " + url);
    }

    public enum FullScreenMovieControlMode { Hidden = 3 }
    public enum FullScreenMovieScalingMode { Fill = 3 }

    /// <summary>Movies asked for are recorded for the host, which plays them.</summary>
    public static class Handheld
    {
        public static readonly List<string> movies = new List<string>();
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
            => movies.Add(path);
    }

    public static class Debug
    {
        public static readonly List<string> messages = new List<string>();
        public static void Log(object message) => messages.Add(message?.ToString());
        public static void LogError(object message) => messages.Add("Error: " + message);
    }
}
