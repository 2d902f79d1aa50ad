// Stand-in for Unity's Resources: text assets, placeholder textures and prefabs from plain files beside the program (not Unity)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object o))
                return o;
            string f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            // For a .png only the file's existence is checked: the Texture gets just a name and
            // the image is never read, whereas Unity's Resources.Load returns the imported
            // texture.
            if (File.Exists(f + ".txt"))
                o = new TextAsset(File.ReadAllText(f + ".txt")) { name = name };
            else if (File.Exists(f + ".png"))
                o = new Texture { name = name };
            else if (File.Exists(f + ".prefab"))
                o = Prefab(File.ReadAllLines(f + ".prefab"));
            return loaded[path] = o;
        }

        /// <summary>
        /// Does nothing, whereas Unity's Resources.UnloadAsset frees the asset's memory; the object
        /// also stays in the cache, so later Loads of the same path return it.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Unloads nothing and returns a new AsyncOperation, whereas Unity's UnloadUnusedAssets
        /// frees assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        // "name: Component Component key=value ...", children indented two spaces under their parent.
        static GameObject Prefab(string[] lines)
        {
            var stack = new List<GameObject>();
            foreach (string line in lines.Where(l => l.Trim() != ""))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2, colon = line.IndexOf(':');
                var g = new GameObject(line.Substring(0, colon).Trim(), false);
                if (depth > 0)
                    g.transform.Attach(stack[depth - 1].transform);
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(g);
                var keys = new List<string[]>();
                string rest = line.Substring(colon + 1).Trim();
                while (rest != "")
                {
                    if (rest.StartsWith("text="))
                    {
                        keys.Add(new[] { "text", rest.Substring(5) });
                        break;
                    }
                    int sp = rest.IndexOf(' ');
                    string tok = sp < 0 ? rest : rest.Substring(0, sp);
                    rest = sp < 0 ? "" : rest.Substring(sp).TrimStart();
                    if (tok.Contains('='))
                        keys.Add(tok.Split('=', 2));
                    else
                        g.Add(Find(tok));
                }
                foreach (string[] k in keys)
                    Set(g, k[0], k[1]);
            }
            Bind(stack[0]);
            return stack[0];
        }

        static Type Find(string name)
        {
            if (!types.TryGetValue(name, out Type t))
                types[name] = t = typeof(Component).Assembly.GetType("UnityEngine." + name) ?? AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(name)).FirstOrDefault(x => x != null && x.IsSubclassOf(typeof(Component)))
                    ?? throw new Exception("prefab: no component " + name);
            return t;
        }

        static void Set(GameObject g, string key, string v)
        {
            float[] f = key == "pos" || key == "inset" ? Floats(v) : null;
            if (key == "pos")
                g.transform.localPosition = new Vector3(f[0], f[1], f[2]);
            else if (key == "inset")
                g.guiTexture.pixelInset = new Rect(f[0], f[1], f[2], f[3]);
            else if (key == "text")
                g.guiText.text = v;
            else if (key == "active")
                g.self = bool.Parse(v);
            else
            {
                foreach (Component c in g.comps)
                {
                    FieldInfo fi = c.GetType().GetField(key, BindingFlags.Public | BindingFlags.Instance);
                    if (fi != null)
                    {
                        fi.SetValue(c, Parse(v, fi.FieldType));
                        return;
                    }
                }
                throw new Exception("prefab: no field " + key + " on " + g.name);
            }
        }

        static float[] Floats(string v) => v.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();

        static object Parse(string v, Type t)
        {
            if (t.IsEnum)
                return Enum.Parse(t, v);
            float[] f = t == typeof(Vector3) || t == typeof(Color) ? Floats(v) : null;
            if (t == typeof(Vector3))
                return new Vector3(f[0], f[1], f[2]);
            if (t == typeof(Color))
                return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        static bool IsRef(Type t) => t == typeof(GameObject) || t.IsSubclassOf(typeof(Component));

        // Null object fields get the prefab's object named like the field; arrays get field0, field1, ...
        static void Bind(GameObject root)
        {
            var all = root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            var byName = new Dictionary<string, GameObject>();
            foreach (GameObject g in all)
                byName.TryAdd(g.name, g);
            Object Pick(string n, Type t) => !byName.TryGetValue(n, out GameObject g) ? null : t == typeof(GameObject) ? g : g.GetComponent(t);
            foreach (Component c in all.SelectMany(g => g.comps))
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    Type t = f.FieldType, e = t.GetElementType();
                    if (IsRef(t) && f.GetValue(c) == null)
                        f.SetValue(c, Pick(f.Name, t));
                    else if (t.IsArray && IsRef(e) && (!(f.GetValue(c) is Array a) || a.Cast<object>().Contains(null)))
                    {
                        a = f.GetValue(c) as Array;
                        int n = a?.Length ?? Enumerable.Range(0, 1000).First(i => !byName.ContainsKey(f.Name + i));
                        Array b = Array.CreateInstance(e, n);
                        for (int i = 0; i < n; i++)
                            b.SetValue(a?.GetValue(i) ?? Pick(f.Name + i, e), i);
                        f.SetValue(c, b);
                    }
                }
        }
    }
}
