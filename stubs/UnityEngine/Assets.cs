// Stand-in for the Unity engine (UnityEngine.dll), not the engine itself: Resources loads views
// (prefabs) from the plain text files under Resources/ (see README), text assets from their files,
// and art as blank placeholders named after their path; Instantiate copies a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 100;
        public virtual int height { get; set; } = 100;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// This only checks that there are bytes: nothing is decoded and the size stays as given.
        /// Unity's LoadImage decodes PNG or JPG data, resizes the texture to the image and returns
        /// false for data it can't decode.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public float length => (float)samples / frequency;

        /// <summary>
        /// The channel count and the stream flag are dropped here, while a Unity clip keeps its
        /// channel count.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
        public Shader shader;
        public Color color { get; set; } = Color.white;
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : Vector4.zero;
    }

    public class Font : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// This always gives a shader, whatever the name, whereas Unity's Shader.Find gives null
        /// for a shader it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only calls the parameterless constructor. Unity's CreateInstance also runs the new
        /// object's Awake and OnEnable, and it needs no new() constraint.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { bytes = data; text = System.Text.Encoding.UTF8.GetString(data); }
        public string text { get; }
        public byte[] bytes { get; }
    }

    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(LoadFromFile(path));
        public void Unload(bool unloadAllLoadedObjects) => Destroy(this);
    }

    /// <summary>A load that is done on the frame after the one it began in, as an asynchronous load is.</summary>
    public abstract class NextFrameRequest : AsyncOperation
    {
        readonly int frame = Time.frameCount;
        readonly Object loaded;
        internal NextFrameRequest(Object loaded) { this.loaded = loaded; }
        public override bool isDone => Time.frameCount > frame;
        protected Object result => isDone ? loaded : null;
    }

    public class AssetBundleCreateRequest : NextFrameRequest
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) : base(bundle) { }
        public AssetBundle assetBundle => (AssetBundle)result;
    }

    public class ResourceRequest : NextFrameRequest
    {
        internal ResourceRequest(Object loaded) : base(loaded) { }
        public Object asset => result;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder the views and data ship in: Resources/ beside the program.</summary>
        public static string root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (typeof(Component).IsAssignableFrom(type))
                return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out var found) && Object.Alive(found)) return found;
            Object asset = null;
            string file = Path.Combine(root, path);
            if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(file + ".prefab"))
                asset = Prefabs.Parse(File.ReadAllLines(file + ".prefab"));
            else if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var data = Directory.Exists(Path.GetDirectoryName(file))
                    ? Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").FirstOrDefault(f => !f.EndsWith(".prefab"))
                    : null;
                if (data != null) asset = new TextAsset(File.ReadAllBytes(data));
            }
            else if (type == typeof(Sprite))
                asset = Sprite.Create((Texture2D)Load(path, typeof(Texture2D)), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture2D) || type == typeof(Texture))
                asset = new Texture2D(100, 100);
            else if (typeof(Object).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(TextAsset) && !type.IsAbstract)
                asset = (Object)Activator.CreateInstance(type, true);
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                cache[key] = asset;
            }
            return asset;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path));
        /// <summary>
        /// LoadAll is always empty and UnloadAsset below does nothing. Unity's LoadAll returns
        /// every asset of the type in the folder, and its UnloadAsset frees the asset's memory.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    /// <summary>Views and copies: a view file is the object tree by indentation, each line
    /// "Name: ComponentType, ComponentType".</summary>
    internal static class Prefabs
    {
        static Dictionary<string, Type> types;

        internal static GameObject Parse(string[] lines)
        {
            var stack = new List<(int indent, GameObject go)>();
            GameObject top = null;
            foreach (var raw in lines)
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int indent = raw.Length - raw.TrimStart().Length;
                var parts = raw.Trim().Split(new[] { ':' }, 2);
                var go = new GameObject(parts[0].Trim(), true);
                while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                if (stack.Count > 0) go.transform.SetParent(stack[stack.Count - 1].go.transform, false);
                else top = go;
                stack.Add((indent, go));
                if (parts.Length > 1)
                    foreach (var name in parts[1].Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
                        go.AddComponent(TypeOf(name));
            }
            Bind(top);
            return top;
        }

        static Type TypeOf(string name)
        {
            if (types == null || !types.ContainsKey(name))
            {
                types = new Dictionary<string, Type>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().ToArray())
                    foreach (var reference in asm.GetReferencedAssemblies())
                        try { Assembly.Load(reference); } catch (IOException) { }
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in all.Where(t => typeof(Component).IsAssignableFrom(t)))
                    {
                        types[t.FullName] = t;
                        if (!types.ContainsKey(t.Name) || t.Assembly != typeof(Object).Assembly) types[t.Name] = t;
                    }
                }
            }
            return types.TryGetValue(name, out var type) ? type : throw new TypeLoadException("No component type " + name);
        }

        /// <summary>Binds each script's serialized GameObject and Component fields to the object of
        /// the field's name, looked for below the script's object first, then in the whole view.</summary>
        static void Bind(GameObject top)
        {
            var all = top.Descendants(true).ToList();
            foreach (var c in all.SelectMany(g => g.components).ToArray())
            {
                if (c.GetType().Assembly == typeof(Object).Assembly) continue;
                foreach (var f in Fields(c.GetType()))
                {
                    bool isGo = f.FieldType == typeof(GameObject);
                    var item = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
                    if (!isGo && !typeof(Component).IsAssignableFrom(item ?? f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var target = c.gameObject.Descendants(true).FirstOrDefault(g => g.name == f.Name)
                                 ?? all.FirstOrDefault(g => g.name == f.Name);
                    if (target == null) continue;
                    if (item != null)
                    {
                        // A list of components: the one of each child of the object of its name.
                        var list = (IList)Activator.CreateInstance(f.FieldType);
                        for (int i = 0; i < target.transform.childCount; i++) list.Add(target.transform.GetChild(i).GetComponent(item));
                        f.SetValue(c, list);
                        continue;
                    }
                    f.SetValue(c, isGo ? (object)target : target.GetComponent(f.FieldType));
                }
            }
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var copies = new List<(Component from, Component to)>();
            var top = CopyObject(src, null, map, copies);
            // All fields of each script are copied here, private unserialized ones too. Unity's
            // Instantiate copies only serialized fields and leaves the others as a new object has
            // them.
            foreach (var (from, to) in copies)
                foreach (var f in Fields(from.GetType()))
                    if (!(from is Transform)) f.SetValue(to, Remap(f.GetValue(from), map));
            return top;
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> copies)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.selfActive = src.selfActive;
            map[src] = go;
            foreach (var c in src.components)
            {
                Component to;
                if (c is Transform t)
                {
                    to = t is RectTransform ? go.AddComponent<RectTransform>() : go.transform;
                    var tt = (Transform)to;
                    tt.localPosition = t.localPosition;
                    tt.localRotation = t.localRotation;
                    tt.localScale = t.localScale;
                    if (t is RectTransform r && tt is RectTransform rr)
                    {
                        rr.anchorMin = r.anchorMin; rr.anchorMax = r.anchorMax; rr.pivot = r.pivot; rr.sizeDelta = r.sizeDelta;
                    }
                }
                else
                {
                    to = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(to);
                    if (c is Behaviour b) ((Behaviour)to).enabled = b.enabled;
                }
                map[c] = to;
                copies.Add((c, to));
            }
            if (parent != null)
            {
                go.transform.m_parent = parent;
                parent.m_children.Add(go.transform);
            }
            foreach (var child in src.transform.m_children) CopyObject(child.gameObject, go.transform, map, copies);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var to) ? to : o;
                // A copied event becomes a new, empty event here, whereas Unity's Instantiate
                // copies the listeners set in the inspector.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList l when l.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                default: return value;
            }
        }

        /// <summary>Runs Awake and OnEnable on a new copy's scripts, as Instantiate does.</summary>
        internal static void Awaken(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Loop.Added(c);
            foreach (var child in go.transform.m_children.ToArray()) Awaken(child.gameObject);
        }
    }
}
