// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Application, Debug, Resources
// and SceneManagement. Input.SetAxis/SetKey/SetMouseButton, Resources.Add and
// SceneManager.AddScene are the host's part; Unity has no such members.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { Space, Tab, Escape, Alpha1, Alpha2, Alpha3, M }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttons = new HashSet<int>();
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => buttons.Contains(button);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed) buttons.Add(button);
            else buttons.Remove(button);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseScrollDelta = Vector2.zero;
        }

        internal static void Clear()
        {
            axes.Clear();
            held.Clear();
            buttons.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, whereas Unity reports the actual window or screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event Action quitting;
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Only raises quitting, whereas Unity's Quit also shuts down the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
        internal static void ClearEvents()
        {
            quitting = null;
            logMessageReceived = null;
        }
    }

    public static class Debug
    {
        private static void Write(object message, LogType type, string stackTrace = "")
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Log(text, stackTrace, type);
        }

        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception exception) => Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace);
        /// <summary>
        /// Empty body, so nothing is drawn, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset) => assets[path] = asset;
        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object asset) ? asset as T : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public static bool operator ==(Scene a, Scene b) => a.buildIndex == b.buildIndex && a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object other) => other is Scene s && this == s;
        public override int GetHashCode() => buildIndex;
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static Scene active = new Scene(null, -1);

        internal static void Clear()
        {
            buildList.Clear();
            active = new Scene(null, -1);
        }

        public static void AddScene(string name, Action build) => buildList.Add((name, build));
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// Returns a scene for any index in the list, loaded or not, while Unity gives a valid
        /// Scene only for a loaded scene.
        /// </summary>
        public static Scene GetSceneByBuildIndex(int buildIndex) =>
            buildIndex >= 0 && buildIndex < buildList.Count ? new Scene(buildList[buildIndex].name, buildIndex) : new Scene(null, -1);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int index = buildList.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else Engine.RequestLoad(index);
        }
    }
}
