// Stand-in for the Unity engine (not the engine itself): screen, time, input, saved preferences,
// log and application, with only the members the game's scripts call. The host (Engine) sets the
// screen, the platform and the pointer; there is no device, so the activity indicator does nothing.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width, height;
        public static bool lockCursor;
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float time => frameCount / 30f;
        public static float deltaTime => 1f / 30f;
    }

    public enum KeyCode
    {
        None,
        Escape,
        Space,
        Return
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary
    }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>One pointer stands for a finger and the mouse. Its place is kept in GUI coordinates
    /// (top-left origin) and given to the game bottom-left based, as the engine does.</summary>
    public static class Input
    {
        internal static bool held, pressed, released;
        internal static Vector2 at, pressedAt, moved;
        internal static KeyCode key;

        public static bool anyKeyDown => pressed || key != KeyCode.None;
        public static bool GetKeyDown(KeyCode key) => Input.key == key;
        public static Vector3 mousePosition => new Vector3(at.x, Screen.height - at.y, 0f);
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static int touchCount => held ? 1 : 0;

        public static Touch GetTouch(int index) => new Touch
        {
            position = new Vector2(at.x, Screen.height - at.y),
            deltaPosition = new Vector2(moved.x, -moved.y),
            phase = pressed ? TouchPhase.Began : moved.x != 0f || moved.y != 0f ? TouchPhase.Moved : TouchPhase.Stationary
        };

        /// <summary>A button is clicked on the frame the pointer is let go inside it after it was pressed inside it.</summary>
        internal static bool Clicked(Rect r) => released && r.Contains(pressedAt) && r.Contains(at);
    }

    /// <summary>Saved in a file (Engine.prefsFile), one key=value a line, when Save is called.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> stored;

        private static Dictionary<string, string> Values => stored ??= File.Exists(Engine.prefsFile)
            ? File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(Engine.prefsFile, Values.Select(p => p.Key + "=" + p.Value));

        internal static void Forget() => stored = null;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.events.Add(message == null ? "Null" : message.ToString());
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform { get; internal set; }

        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.nextScene = index;
        public static void OpenURL(string url) => Engine.events.Add("opened " + url);
        public static void Quit() => Engine.quit = true;
    }

    public enum AndroidActivityIndicatorStyle
    {
        Large
    }

    /// <summary>A device's loading spinner: there is no device here, so it does nothing.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
        }

        public static void StartActivityIndicator()
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
