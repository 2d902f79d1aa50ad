// Stand-in for Unity's object model: Object, GameObject, components, Transform, GUI elements, assets (not Unity)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string n;
        internal bool destroyed;
        public virtual string name { get => n; set => n = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Plain reference equality here, so a destroyed object does not equal null, unlike Unity's
        /// Equals, which compares as == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Clone(original, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);
        public static void Destroy(Object obj) => PlayerLoop.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
        /// <summary>
        /// Includes inactive objects and disabled components, unlike Unity, which by default
        /// returns only active ones.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoop.objs.Concat<Object>(PlayerLoop.comps).OfType<T>().ToArray();

        // A copy of a GameObject tree (references inside the tree point to the copy), alive once it is complete; Awake then.
        static Object Clone(Object o, bool pose, Vector3 pos, Quaternion rot)
        {
            GameObject src = (o as Component)?.gameObject ?? o as GameObject;
            if (src == null)
                return (Object)o.MemberwiseClone();
            var map = new Dictionary<object, object>();
            var made = new List<GameObject>();
            GameObject root = Copy(src, null, map, made);
            foreach (var p in map)
                if (p.Key is Component c && !(c is Transform))
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        object v = f.GetValue(c);
                        if (v is Array a)
                        {
                            var b = (Array)a.Clone();
                            for (int i = 0; i < b.Length; i++)
                                if (b.GetValue(i) is Object e && map.ContainsKey(e))
                                    b.SetValue(map[e], i);
                            v = b;
                        }
                        else if (v is Object e && map.ContainsKey(e))
                            v = map[e];
                        else if (!(v == null || v is Object || v is string || f.FieldType.IsValueType))
                            continue;
                        f.SetValue(p.Value, v);
                    }
            if (pose)
            {
                root.transform.position = pos;
                root.transform.rotation = rot;
            }
            foreach (GameObject g in made)
                g.Register();
            root.Wake();
            return (Object)map[o];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made)
        {
            // The copy keeps the source name, while Unity appends (Clone).
            var g = new GameObject(src.name, false) { self = src.self };
            made.Add(g);
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.Attach(parent);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.comps)
                if (!(c is Transform))
                    map[c] = g.Add(c.GetType());
            foreach (Transform t in src.transform.children)
                Copy(t.gameObject, g.transform, map, made);
            return g;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool self = true, keep, alive;
        Transform t;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live)
        {
            this.name = name;
            t = (Transform)Add(typeof(Transform));
            if (live)
                Register();
        }

        internal void Register()
        {
            alive = true;
            PlayerLoop.objs.Add(this);
            PlayerLoop.comps.AddRange(comps);
        }

        public bool active
        {
            get => self;
            // No OnEnable or OnDisable message is sent here when activity changes, unlike Unity.
            set { self = value; Wake(); }
        }
        public bool activeInHierarchy => self && (t.parent == null || t.parent.gameObject.activeInHierarchy);

        public void SetActiveRecursively(bool state)
        {
            self = state;
            foreach (Transform c in t.children)
                c.gameObject.SetActiveRecursively(state);
            Wake();
        }

        // Awake for the components that have come alive on an object active in hierarchy (children too).
        internal void Wake()
        {
            if (!alive || destroyed)
                return;
            foreach (Component c in comps.ToArray())
                if (!c.awoken && !c.destroyed && activeInHierarchy)
                {
                    c.awoken = true;
                    PlayerLoop.Call(c, "Awake");
                }
            foreach (Transform c in t.children.ToArray())
                c.gameObject.Wake();
        }

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (alive)
            {
                PlayerLoop.comps.Add(c);
                Wake();
            }
            return c;
        }

        public Transform transform => t;
        public GameObject gameObject => this;
        public Renderer renderer => GetComponent<Renderer>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
        public Component AddComponent(Type componentType) => Add(componentType);
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        internal Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool all)
        {
            if (!all && !activeInHierarchy)
                return;
            list.AddRange(comps.OfType<T>());
            foreach (Transform c in t.children)
                c.gameObject.Collect(list, all);
        }

        /// <summary>
        /// The name is compared whole, while Unity treats a name containing '/' as a path.
        /// </summary>
        public static GameObject Find(string name) => PlayerLoop.objs.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go.name; set => go.name = value; }
        public Renderer renderer => go.renderer;
        public GUITexture guiTexture => go.guiTexture;
        public GUIText guiText => go.guiText;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so toggling it sends no OnEnable or OnDisable as Unity does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        Transform p;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void Attach(Transform parent)
        {
            p?.children.Remove(this);
            p = parent;
            p?.children.Add(this);
        }

        public Transform parent
        {
            get => p;
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Attach(value);
                position = pos;
                rotation = rot;
                go.Wake();
            }
        }

        public Vector3 position
        {
            // Parent scale is ignored here; Unity's world position includes the parents' scale.
            get => p == null ? localPosition : p.position + p.rotation * localPosition;
            set => localPosition = p == null ? value : p.rotation.Inverse * (value - p.position);
        }
        public Quaternion rotation
        {
            get => p == null ? localRotation : p.rotation * localRotation;
            set => localRotation = p == null ? value : p.rotation.Inverse * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        public bool enabled = true;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => new Rect(transform.position.x * Screen.width + pixelInset.x,
            transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
        /// <summary>
        /// The camera argument is ignored here; Unity tests against that camera's pixel rectangle.
        /// </summary>
        public bool HitTest(Vector3 screenPosition, Camera camera) => HitTest(screenPosition);
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        bool paused;
        /// <summary>
        /// Stays true until Stop or Pause here, since no clip is played; Unity clears it when a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
    }

    public class Texture : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class TrackedReference
    {
        public static bool operator ==(TrackedReference a, TrackedReference b) => ReferenceEquals(a, b);
        public static bool operator !=(TrackedReference a, TrackedReference b) => !ReferenceEquals(a, b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public enum WrapMode { Once, Loop, PingPong }

    public sealed class AnimationState : TrackedReference
    {
        public AnimationState(string name, float length, WrapMode wrapMode) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
        public string name;
        public bool enabled;
        public float weight, time, length;
        public WrapMode wrapMode;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time < keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Keys are joined by straight lines here, ignoring tangents; Unity's curves
                    // are smooth between keys unless their tangents make them linear.
                    return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class AsyncOperation
    {
    }
}
