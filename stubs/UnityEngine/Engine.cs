// Stand-in for the Unity engine's loop and services (Time, Application, PlayerPrefs, Debug,
// WaitForSeconds, HideInInspector). Engine is the host's part: it loads the scene and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame of game time at time scale 1; a power of two, so game time adds up exactly.</summary>
        public const float step = 1f / 64;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loadPending;
        static readonly List<(float at, Action action)> waiting = new List<(float, Action)>();
        static Action buildScene;

        /// <summary>Loads the scene that buildScene makes, and again on each LoadLevel, then runs its first frame.</summary>
        public static void Load(Action buildScene)
        {
            Engine.buildScene = buildScene;
            loadPending = true;
            Frame();
        }

        /// <summary>Empties the engine: no objects, saved prefs, timers or game time.</summary>
        public static void Reset()
        {
            objects.Clear();
            waiting.Clear();
            PlayerPrefs.prefs.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            quit = loadPending = false;
        }

        internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static List<Component> LiveComponents() => Live().SelectMany(g => g.components).ToList();

        static IEnumerable<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> which) =>
            LiveComponents().OfType<MonoBehaviour>().ToList()
                .Where(b => !b.destroyed && b.gameObject.activeInHierarchy && which(b));

        public static void Frame()
        {
            if (loadPending)
            {
                loadPending = false;
                objects.Where(g => !g.kept).ToList().ForEach(g => g.Kill());
                buildScene();
            }
            foreach (var b in Scripts(b => !b.awoken)) { b.awoken = true; b.Call("Awake", null); }
            foreach (var b in Scripts(b => !b.started && b.enabled)) { b.started = true; b.Call("Start", null); }
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Scripts(b => b.started && b.enabled)) b.Call("FixedUpdate", null);
            foreach (var b in Scripts(b => b.started && b.enabled)) b.Call("Update", null);
            var due = waiting.FindAll(w => w.at <= Time.time);
            waiting.RemoveAll(w => w.at <= Time.time);
            due.ForEach(w => w.action());
        }

        internal static void Later(float seconds, Action action) => waiting.Add((Time.time + seconds, action));

        /// <summary>Runs a coroutine to its next yield; it goes on next frame, or after a WaitForSeconds.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.destroyed && routine.MoveNext())
                Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(owner, routine));
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Application
    {
        /// <summary>Where the game keeps its files: the folder DATA_PATH names, else the temporary folder.</summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("DATA_PATH") ?? Path.GetTempPath();
        public static int loadedLevel => 0;

        public static void LoadLevel(int index) => Engine.loadPending = true;

        public static void LoadLevelAsync(string levelName) => Engine.loadPending = true;

        public static void Quit()
        {
            if (Engine.quit)
                return;
            Engine.quit = true;
            Engine.Live().ForEach(g => g.SendMessage("OnApplicationQuit"));
        }

        public static void OpenURL(string url) => Debug.Log("open " + url);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }
}
