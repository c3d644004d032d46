// Stand-in for the Unity engine (UnityEngine): Resources.Load from the folder given to EngineHost.Init, and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset()
        {
            m_Bytes = new byte[0];
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get
            {
                int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    public sealed class Resources
    {
        private static readonly string[] s_TextExtensions = { ".txt", ".xml", ".csv", ".json", ".bytes", ".html", ".htm", ".yaml" };
        private static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            Type type = systemTypeInstance == typeof(Object) ? null : systemTypeInstance;
            string key = path + "|" + (type == null ? "" : type.FullName);
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached)
            {
                return cached;
            }
            Object asset = LoadUncached(path.Replace('\\', '/'), type);
            if (asset != null)
            {
                s_Cache[key] = asset;
            }
            return asset;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return LoadAsync(path, null);
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // Loads at once, before returning, so the request already holds the asset, while Unity
            // loads in the background and fills asset when the operation is done.
            ResourceRequest r = new ResourceRequest();
            r.m_Asset = Load(path, type);
            return r;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Returns an empty array for any path in this stub, unlike Unity, which returns every
            // asset of the type found in the folder at path.
            return new T[0];
        }

        public static Object[] LoadAll(string path)
        {
            // Empty for any path here, whereas Unity returns all assets in the folder at path.
            return new Object[0];
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing and only hands back a new operation, whereas Unity frees assets that
            // nothing references.
            return new AsyncOperation();
        }

        /// <summary>
        /// Empty body: the asset stays loaded and cached, unlike Unity, which unloads it from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        private static string Existing(string basePath, string[] extensions)
        {
            foreach (string ext in extensions)
            {
                string f = basePath + ext;
                if (File.Exists(f))
                {
                    return f;
                }
            }
            return null;
        }

        private static string LastSegment(string path)
        {
            int i = path.LastIndexOf('/');
            return i >= 0 ? path.Substring(i + 1) : path;
        }

        private static Object LoadUncached(string path, Type type)
        {
            string basePath = Path.Combine(EngineHost.ResourcesPath, path);
            string name = LastSegment(path);
            bool wantsObject = type == null || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject)
            {
                string prefab = Existing(basePath, new[] { ".prefab" });
                if (prefab != null)
                {
                    GameObject go = Prefabs.Parse(prefab, name);
                    if (go == null || type == null || type == typeof(GameObject))
                    {
                        return go;
                    }
                    return go.GetComponent(type);
                }
            }
            if (type == null || type == typeof(TextAsset))
            {
                string textFile = Existing(basePath, s_TextExtensions);
                if (textFile != null)
                {
                    TextAsset t = new TextAsset(File.ReadAllBytes(textFile));
                    t.name = name;
                    return t;
                }
            }
            if (type == null || type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Sprite))
            {
                string image = Existing(basePath, s_ImageExtensions);
                if (image != null)
                {
                    Texture2D tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(image));
                    tex.name = name;
                    if (type == typeof(Sprite))
                    {
                        Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                        s.name = name;
                        return s;
                    }
                    return tex;
                }
            }
            if (type == null || type == typeof(GameObject) || type == typeof(TextAsset) || type.IsAbstract)
            {
                return null;
            }
            // When no file matches, a blank object of the asked type is returned for concrete
            // types other than GameObject and TextAsset, whereas Unity's Resources.Load returns
            // null for a missing asset.
            return Placeholder(type, name);
        }

        // Missing art: a blank object of the asked type named after the path.
        private static Object Placeholder(Type type, string name)
        {
            if (typeof(Component).IsAssignableFrom(type))
            {
                bool saved = Scene.BuildingTemplate;
                Scene.BuildingTemplate = true;
                try
                {
                    GameObject go = new GameObject(name, false, false);
                    return go.AddComponent(type);
                }
                finally
                {
                    Scene.BuildingTemplate = saved;
                }
            }
            if (!typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            Object o;
            try
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            catch (Exception)
            {
                return null;
            }
            o.name = name;
            return o;
        }

        // A component type by name: global namespace first, then UnityEngine, in every loaded assembly.
        internal static Type FindType(string typeName)
        {
            Type found;
            if (s_Types.TryGetValue(typeName, out found))
            {
                return found;
            }
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (string candidate in new[] { typeName, "UnityEngine." + typeName })
            {
                foreach (Assembly a in assemblies)
                {
                    Type t;
                    try
                    {
                        t = a.GetType(candidate, false);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (t != null && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Types[typeName] = found;
            return found;
        }
    }

    // Reads the view files: one object a line, two spaces of indent per level, the name then component type names
    // (and "inactive" for an object that starts hidden; "tag=NAME" before the components sets its tag; "field=value" sets
    // a field or property of the component before it, as the editor's inspector does, e.g. "UIGrid hideInactive=false").
    internal static class Prefabs
    {
        public static GameObject Parse(string file, string fallbackName)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            bool saved = Scene.BuildingTemplate;
            Scene.BuildingTemplate = true;
            try
            {
                GameObject root = null;
                List<GameObject> stack = new List<GameObject>();
                int lineNo = 0;
                foreach (string raw in lines)
                {
                    lineNo++;
                    string line = raw.TrimEnd('\r', ' ', '\t');
                    string trimmed = line.TrimStart(' ');
                    if (trimmed.Length == 0 || trimmed.StartsWith("#"))
                    {
                        continue;
                    }
                    int depth = (line.Length - trimmed.Length) / 2;
                    string[] parts = trimmed.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    // A name holding spaces is written in double quotes: "Scroll View" UIScrollView
                    if (trimmed.StartsWith("\"") && trimmed.IndexOf('"', 1) > 0)
                    {
                        int end = trimmed.IndexOf('"', 1);
                        List<string> quoted = new List<string> { trimmed.Substring(1, end - 1) };
                        quoted.AddRange(trimmed.Substring(end + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                        parts = quoted.ToArray();
                    }
                    GameObject go = new GameObject(parts[0], false, false);
                    if (root == null)
                    {
                        root = go;
                        stack.Add(go);
                    }
                    else
                    {
                        if (depth < 1)
                        {
                            depth = 1;
                        }
                        if (depth > stack.Count)
                        {
                            depth = stack.Count;
                        }
                        stack.RemoveRange(depth, stack.Count - depth);
                        Transform parent = stack[depth - 1].transform;
                        go.transform.m_Parent = parent;
                        parent.m_Children.Add(go.transform);
                        stack.Add(go);
                    }
                    Component last = null;
                    for (int i = 1; i < parts.Length; i++)
                    {
                        // "inactive" marks an object that the view holds hidden until code shows it.
                        if (parts[i] == "inactive")
                        {
                            go.SetActive(false);
                            continue;
                        }
                        int eq = parts[i].IndexOf('=');
                        if (eq > 0)
                        {
                            string member = parts[i].Substring(0, eq);
                            // "tag=NAME" before any component sets the object's tag (one the project defines).
                            if (last == null && member == "tag")
                            {
                                go.tag = parts[i].Substring(eq + 1);
                                continue;
                            }
                            System.Reflection.FieldInfo field = last == null ? null : last.GetType().GetField(member);
                            System.Reflection.PropertyInfo property = last == null || field != null ? null : last.GetType().GetProperty(member);
                            Type memberType = field != null ? field.FieldType : property != null ? property.PropertyType : null;
                            if (memberType == null)
                            {
                                Debug.LogWarning(Path.GetFileName(file) + ":" + lineNo + ": no field " + parts[i]);
                                continue;
                            }
                            object value = Convert.ChangeType(parts[i].Substring(eq + 1), memberType, System.Globalization.CultureInfo.InvariantCulture);
                            if (field != null)
                                field.SetValue(last, value);
                            else
                                property.SetValue(last, value, null);
                            continue;
                        }
                        // "Animation:f1,f2" is an Animation whose default clip (named after the object) sends the
                        // events f1, f2 when it ends; "Animation@CLIP:f1,f2" (or "Animation@CLIP") names the clip.
                        string[] typeAndEvents = parts[i].Split(new[] { ':' }, 2);
                        string[] typeAndClip = typeAndEvents[0].Split(new[] { '@' }, 2);
                        Type t = Resources.FindType(typeAndClip[0]);
                        if (t == null)
                        {
                            Debug.LogWarning(Path.GetFileName(file) + ":" + lineNo + ": no component type " + parts[i]);
                            continue;
                        }
                        try
                        {
                            last = go.AddComponent(t);
                            Animation anim = last as Animation;
                            if (anim != null && (typeAndEvents.Length > 1 || typeAndClip.Length > 1))
                            {
                                AnimationClip clip = new AnimationClip();
                                clip.name = typeAndClip.Length > 1 ? typeAndClip[1] : parts[0];
                                foreach (string function in (typeAndEvents.Length > 1 ? typeAndEvents[1] : "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    AnimationEvent e = new AnimationEvent();
                                    e.functionName = function;
                                    clip.AddEvent(e);
                                }
                                anim.AddClip(clip, clip.name);
                                anim.clip = clip;
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
                if (root == null)
                {
                    root = new GameObject(fallbackName, false, false);
                }
                return root;
            }
            finally
            {
                Scene.BuildingTemplate = saved;
            }
        }
    }
}
