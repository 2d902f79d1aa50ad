// Stand-in for Unity's player loop and static services: frames, Time, Input, Screen, Debug, Application, PlayerPrefs (not Unity)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objs = new List<GameObject>();
        internal static List<Component> comps = new List<Component>();
        static List<Object> doomed = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame()
        {
            Input.Latch();
            Component[] snap = comps.ToArray();
            foreach (Component c in snap)
                if (Runs(c) && !c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            foreach (Component c in snap)
                if (Runs(c) && c.started)
                    Call(c, "Update");
            Flush();
            string level = Application.pending;
            if (level != null)
            {
                Application.pending = null;
                // The scene is cleared and the name recorded even when no builder is registered
                // for it, whereas Unity logs an error and keeps the current scene.
                Clear();
                Application.loadedLevelName = level;
                if (Application.levels.TryGetValue(level, out Action build))
                    build();
                else
                    Debug.Log("Scene " + level + " is not part of this program");
            }
            Time.frameCount++;
            // Real time advances by the fixed step each frame here, not by the wall clock as in
            // Unity.
            Time.realtimeSinceStartup += Time.step;
            Time.time += Time.deltaTime;
        }

        public static void Clear() => Clear(false);

        public static void Clear(bool includeDontDestroyOnLoad)
        {
            Flush();
            foreach (GameObject g in objs.ToArray())
                if (g.transform.parent == null && (includeDontDestroyOnLoad || !g.keep))
                    Kill(g);
            if (includeDontDestroyOnLoad)
            {
                Input.Reset();
                Time.timeScale = 1;
                Application.pending = null;
            }
        }

        static bool Runs(Component c) => c is MonoBehaviour b && b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !Doomed(b);

        static bool Doomed(Component c)
        {
            if (doomed.Count == 0 || doomed.Contains(c))
                return doomed.Count > 0;
            for (Transform t = c.transform; t != null; t = t.parent)
                if (doomed.Contains(t.gameObject))
                    return true;
            return false;
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !doomed.Contains(o))
                doomed.Add(o);
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                if (o is GameObject g)
                    Kill(g);
                else if (o is Component c && !c.destroyed)
                {
                    if (c.awoken)
                        Call(c, "OnDestroy");
                    Drop(c);
                }
                else
                    o.destroyed = true;
                doomed.Remove(o);
            }
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed)
                return;
            g.destroyed = true;
            foreach (Component c in g.comps.ToArray())
                if (c.awoken)
                    Call(c, "OnDestroy");
            foreach (Transform t in g.transform.children.ToArray())
                Kill(t.gameObject);
            foreach (Component c in g.comps.ToArray())
                Drop(c);
            g.transform.Attach(null);
            objs.Remove(g);
        }

        static void Drop(Component c)
        {
            c.destroyed = true;
            c.gameObject.comps.Remove(c);
            comps.Remove(c);
        }

        // Runs a Unity message (the most-derived declaration, any access); an exception is logged and the frame goes on.
        internal static void Call(Component c, string name)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = m = c is MonoBehaviour ? m : null;
            }
            try
            {
                m?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public static class Time
    {
        internal const float step = 1 / 30f;
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// A fixed 1/30 second scaled by timeScale here, unlike Unity, which measures the last
        /// frame.
        /// </summary>
        public static float deltaTime => step * timeScale;
        public static float realtimeSinceStartup { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static bool down, wasDown, pendingDown;
        static List<KeyCode> keys = new List<KeyCode>(), pendingKeys = new List<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only button 0 is tracked here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !wasDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !down && wasDown;
        public static void SetMouseButton(bool down) => pendingDown = down;
        public static void PressKey(KeyCode key) => pendingKeys.Add(key);

        internal static void Latch()
        {
            wasDown = down;
            down = pendingDown;
            (keys, pendingKeys) = (pendingKeys, keys);
            pendingKeys.Clear();
        }

        internal static void Reset()
        {
            down = wasDown = pendingDown = false;
            keys.Clear();
            pendingKeys.Clear();
            mousePosition = acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public static class Debug
    {
        /// <summary>
        /// Always false here; Unity returns true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        internal static string pending;
        internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isQuitRequested { get; private set; }
        public static void LoadLevel(string name) => pending = name;
        public static void RegisterLevel(string name, Action builder) => levels[name] = builder;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Only logs and sets a flag here; Unity closes the player.
            isQuitRequested = true;
        }
    }

    // Kept in a text file, one "type key value" line a key (tab-separated; type i, f or s).
    public static class PlayerPrefs
    {
        static Dictionary<string, object> d;
        static string File => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static CultureInfo C => CultureInfo.InvariantCulture;

        static Dictionary<string, object> D
        {
            get
            {
                if (d == null)
                {
                    d = new Dictionary<string, object>();
                    if (System.IO.File.Exists(File))
                        foreach (string[] l in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)).Where(l => l.Length == 3))
                            d[l[1]] = l[0] == "i" ? int.Parse(l[2], C) : l[0] == "f" ? float.Parse(l[2], C) : l[2];
                }
                return d;
            }
        }

        static T Get<T>(string key, T defaultValue) => D.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => D[key] = value;
        public static void SetFloat(string key, float value) => D[key] = value;
        public static void SetString(string key, string value) => D[key] = value;
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteKey(string key) => D.Remove(key);
        public static void DeleteAll() => D.Clear();

        /// <summary>
        /// Values set without calling Save are lost when the process ends here, while Unity also
        /// writes PlayerPrefs on application quit.
        /// </summary>
        public static void Save() => System.IO.File.WriteAllLines(File, D.Select(p =>
            (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, C)));
    }
}
