// Stand-in for the Unity engine: Time, Input, Screen, Application and Debug, driven by the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = 0f; timeScale = 1f; frameCount = 0; }
    }

    // The host sets keys, buttons, axes and the mouse; Down/Up edges last one frame.
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; private set; }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetButton(string buttonName, bool pressed) => Set("button:" + buttonName, pressed);
        public static void SetKey(KeyCode key, bool pressed) => Set(KeyName(key.ToString()), pressed);
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        public static void SetMouseButton(int button, bool pressed) => Set("mouse:" + button, pressed);
        static void Set(string id, bool pressed)
        {
            if (pressed == held.Contains(id)) return;
            if (pressed) { held.Add(id); down.Add(id); } else { held.Remove(id); up.Add(id); }
        }
        // "joystick button 3", "JoystickButton3", "1" (Alpha1) all name one key.
        static string KeyName(string n)
        {
            n = n.Replace(" ", "").ToLowerInvariant();
            return n.Length == 1 && char.IsDigit(n[0]) ? "alpha" + n : n;
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetButton(string buttonName) => held.Contains("button:" + buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains("button:" + buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(KeyName(key.ToString()));
        public static bool GetKeyDown(string name) => down.Contains(KeyName(name));
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        static string dataDir;
        public static int targetFrameRate { get; set; } = -1;
        public static event Action quitting;
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Japanese : SystemLanguage.English;
        public static string persistentDataPath
        {
            get => dataDir ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create) is var d && d != "" ? d : Path.GetTempPath(), "SeaSurvivalGame");
            set => dataDir = value;
        }

        // Ends the host loop.
        public static void Quit()
        {
            if (Engine.QuitRequested) return;
            Engine.QuitRequested = true;
            quitting?.Invoke();
        }
        public static void LoadLevel(string name) => Engine.LoadKnownScene(name);
        internal static void Reset() => targetFrameRate = -1;
    }

    // Log prints as is; warnings and errors get a prefix.
    public static class Debug
    {
        static string Text(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + Text(message));
    }
}
