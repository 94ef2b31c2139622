// Stand-in for Unity's runtime services: the frame loop (FrameDriver, the host's part), Time,
// coroutines and their yield instructions, Debug, PlayerPrefs (kept in a file), Resources (text
// assets read from a Resources folder beside the program), Application, SceneManager and the
// script attributes. A plain replacement written for this project's scripts, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Steps frames the way the engine's player loop does: Start for new scripts, FixedUpdate,
    // Update, coroutines, LateUpdate, end-of-frame coroutines, then the objects destroyed this frame.
    public static class FrameDriver
    {
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            foreach (var b in Registry.Behaviours())
                if (!b.destroyed && b.enabledSent && !b.started) { b.started = true; Registry.Send(b, "Start", null, false); }
            Call("FixedUpdate");
            Call("Update");
            Scheduler.Run(false);
            Call("LateUpdate");
            Scheduler.Run(true);
            Registry.ProcessDestroyQueue();
            UnityEngine.SceneManagement.SceneManager.LoadPending();
        }

        public static void Step(int frames, float deltaTime)
        {
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        // Clears the scene and the clock for a new start; PlayerPrefs stay.
        public static void Reset()
        {
            Registry.Clear();
            Time.Reset();
            Errors.Clear();
        }

        static void Call(string message)
        {
            foreach (var b in Registry.Behaviours())
                if (!b.destroyed && b.started && b.enabledSent) Registry.Send(b, message, null, false);
        }
    }

    public static class Time
    {
        static double t, unscaled;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get { return (float)t; } }
        public static float unscaledTime { get { return (float)unscaled; } }
        public static float realtimeSinceStartup { get { return (float)unscaled; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            unscaled += dt;
            t += deltaTime;
        }

        internal static void Reset()
        {
            t = unscaled = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done, endOfFrame;
        internal int resumeFrame;
        internal double resumeAt = double.MinValue;
        internal Coroutine waitingOn;

        internal void Stop() { done = true; owner.coroutines.Remove(this); }
    }

    internal static class Scheduler
    {
        static bool inEndOfFrame;

        internal static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.done) return;
            if (!more) { co.Stop(); return; }
            object y = co.routine.Current;
            co.endOfFrame = false; co.waitingOn = null; co.resumeAt = double.MinValue;
            co.resumeFrame = Time.frameCount + 1;
            if (y is WaitForSeconds w) { co.resumeAt = Time.time + w.seconds; co.resumeFrame = 0; }
            else if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.resumeFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; }
            else if (y is Coroutine c) co.waitingOn = c;
            else if (y is IEnumerator e) co.waitingOn = co.owner.StartCoroutine(e);
        }

        internal static void Run(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            var all = Registry.Behaviours().OfType<MonoBehaviour>().SelectMany(m => m.coroutines).ToArray();
            foreach (var co in all)
            {
                if (co.done || co.owner.destroyed || co.endOfFrame != endOfFrame) continue;
                if (co.waitingOn != null ? co.waitingOn.done : (Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt))
                    Advance(co);
            }
            inEndOfFrame = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
            FrameDriver.Errors.Add(new Exception(message == null ? "null" : message.ToString()));
        }
        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
            FrameDriver.Errors.Add(exception);
        }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }

    // Kept in a file (setting: path) so that a second start reads what the first one saved.
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.prefs");
        static Dictionary<string, object> values;
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var p = line.Split(new[] { '\t' }, 3);
                        if (p.Length < 3) continue;
                        if (p[1] == "i") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                        else if (p[1] == "f") values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
                        else values[p[0]] = Uri.UnescapeDataString(p[2]);
                    }
                return values;
            }
        }

        static void Set(string key, object value) { Values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(kv =>
                kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                (kv.Value is string s ? Uri.EscapeDataString(s) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
    }

    public class TextAsset : Object
    {
        public string text = "";
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
    }

    // Reads text assets from the Resources folder shipped beside the program (setting: folder).
    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string full = Path.Combine(folder, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
            if (file == null) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class Application
    {
        public static string companyName = "DefaultCompany";
        public static string productName = "Survival";
        public static string bundleIdentifier = "com.example.survival";
        public static readonly List<string> openedUrls = new List<string>();

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    // Records the scenes loaded; loading clears the current objects at the end of the frame.
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings = 1;
        public static readonly List<string> loadedScenes = new List<string>();
        static Scene active;
        static bool pending;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex) { Load(new Scene { buildIndex = sceneBuildIndex, name = sceneBuildIndex.ToString() }); }
        public static void LoadScene(string sceneName) { Load(new Scene { buildIndex = -1, name = sceneName }); }

        static void Load(Scene scene)
        {
            active = scene;
            loadedScenes.Add(scene.name);
            pending = true;
            Console.WriteLine("LoadScene: " + scene.name);
        }

        internal static void LoadPending()
        {
            if (!pending) return;
            pending = false;
            Registry.Clear();
        }
    }
}
