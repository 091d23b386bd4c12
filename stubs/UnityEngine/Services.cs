// Stand-in for the game engine's static services (UnityEngine): time, input given by the host,
// the phone screen, the application, logging, saved preferences and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Unity smooths this value over recent frames. This stub always returns the current
        /// frame's deltaTime unchanged.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float frame)
        {
            deltaTime = frame * timeScale;
            time += deltaTime;
            unscaledTime += frame;
            frameCount++;
        }

        internal static void Reset() { timeScale = 1f; deltaTime = 0; time = 0; unscaledTime = 0; frameCount = 0; }
    }

    public enum KeyCode { None, Space, Escape, Return, A, D, S, W, LeftArrow, RightArrow, UpArrow, DownArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    /// <summary>Input as the host gives it: a key is down for one frame and up the next; a touch
    /// begins in one frame and, unless held, ends in the next. A touch also presses mouse button 0.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), releasing = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        static bool holdTouch, mouseDown, mouseUp, mouseHeld;

        public static bool multiTouchEnabled { get; set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Unity also reports buttons 1 and 2, the right and middle mouse buttons. This stub
        /// answers only for button 0, so any other button is always false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); releasing.Add(key); }

        /// <summary>The host touches a screen point for the next frame; held, it stays until Release.</summary>
        public static void Touch(Vector2 position, bool hold = false)
        {
            touches.Clear();
            touches.Add(new Touch { position = position, phase = TouchPhase.Began });
            mousePosition = position;
            mouseDown = mouseHeld = true;
            holdTouch = hold;
        }

        public static void Release()
        {
            for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Ended };
            mouseUp = true; mouseHeld = false; holdTouch = false;
        }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in releasing) { up.Add(k); held.Remove(k); }
            releasing.Clear();
            mouseDown = false;
            if (mouseUp) { mouseUp = false; touches.Clear(); }
            else if (touches.Count > 0 && holdTouch) touches[0] = new Touch { position = touches[0].position, phase = TouchPhase.Stationary };
            else if (touches.Count > 0) Release();
        }

        internal static void Clear() { down.Clear(); up.Clear(); held.Clear(); releasing.Clear(); touches.Clear(); holdTouch = mouseDown = mouseUp = mouseHeld = false; }
    }

    /// <summary>A phone screen in portrait.</summary>
    public static class Screen
    {
        /// <summary>
        /// Unity reports the device's real resolution. This stub always gives 1080 by 1920, so
        /// every size computed from the screen is fixed.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum SystemLanguage { English, Korean, Russian, Unknown }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static void OpenURL(string url) => Engine.Report("url", url);
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
            Engine.Report("quit", "the game quits");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Report("log", message?.ToString() ?? "Null");
        /// <summary>
        /// Unity files warnings and errors under their own log types. This stub reports them on the
        /// same "log" channel as Log, so the three can't be told apart.
        /// </summary>
        public static void LogWarning(object message) => Engine.Report("log", message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Report("log", message?.ToString() ?? "Null");
    }

    /// <summary>Saved ints and strings; kept in Engine.PrefsFile (when set) by Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (Engine.PrefsFile == null) return;
            File.WriteAllLines(Engine.PrefsFile, values.Select(p =>
                (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Load()
        {
            if (Engine.PrefsFile == null || !File.Exists(Engine.PrefsFile)) return;
            foreach (var line in File.ReadAllLines(Engine.PrefsFile))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string value = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture) : value;
            }
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Engine.LoadResource(path, typeof(T));
        public static Object Load(string path) => Engine.LoadResource(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => Engine.LoadAllResources(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type) => Engine.LoadAllResources(path, type);
        /// <summary>
        /// Unity unloads unreferenced assets and returns an AsyncOperation. This stub does nothing
        /// and returns nothing.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
