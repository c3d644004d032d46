// Stand-in for the Unity engine (UnityEngine): GameObject, the node of the scene tree that carries components.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }

        public UnityException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_DontDestroy;
        private Transform m_Transform;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            InitObject(name, !Scene.BuildingTemplate);
        }

        public GameObject(string name, params Type[] components)
        {
            InitObject(name, !Scene.BuildingTemplate);
            if (components != null)
            {
                foreach (Type t in components)
                {
                    AddComponent(t);
                }
            }
        }

        // Builds an object for Instantiate or a template without the scene bookkeeping of the public constructors.
        internal GameObject(string name, bool inScene, bool register)
        {
            base.SetNameInternal(name);
            m_InScene = inScene;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (register && inScene)
            {
                Scene.AddRoot(this);
            }
        }

        private void InitObject(string name, bool inScene)
        {
            base.SetNameInternal(name);
            m_InScene = inScene;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene)
            {
                Scene.AddRoot(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        /// <summary>
        /// This is a plain property with no range check here, unlike Unity, which rejects a layer
        /// outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public bool isStatic { get; set; }

        public string tag
        {
            get { return m_Tag; }
            set
            {
                Tags.Check(value);
                m_Tag = value;
            }
        }

        internal void SetTagUnchecked(string value)
        {
            m_Tag = value;
        }

        /// <summary>
        /// This compares strings only, so an undefined tag just gives false. Unity reports an
        /// undefined tag as an error.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return (object)p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        // Old API name kept by some callers.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            if (before && !value)
            {
                List<Component> wasLive = Scene.CollectTree(this);
                m_ActiveSelf = false;
                Scene.OnTreeDeactivated(this, wasLive);
                return;
            }
            m_ActiveSelf = value;
            if (!before && activeInHierarchy)
            {
                Scene.OnTreeActivated(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in Scene.TreeTransforms(m_Transform))
            {
                t.m_GameObject.SetActive(state);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Scene.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in GetComponents(typeof(T)))
            {
                list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Component c in Scene.ComponentsInChildren(this, type, includeInactive))
            {
                return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (Component c in Scene.ComponentsInChildren(this, typeof(T), includeInactive))
            {
                list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return Scene.ComponentsInChildren(this, type, false).ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Scene.ComponentsInChildren(this, type, includeInactive).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                Component c = t.m_GameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                list.AddRange(t.m_GameObject.GetComponents<T>());
            }
            return list.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, true, options);
        }

        public void SendMessageUpwards(string methodName)
        {
            Messages.SendUpwards(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            Messages.SendUpwards(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            Messages.SendUpwards(this, methodName, value, true, options);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            Messages.SendUpwards(this, methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName)
        {
            Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            Messages.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Messages.Broadcast(this, methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Messages.Broadcast(this, methodName, parameter, true, options);
        }

        // ---- static finds ----

        public static GameObject Find(string name)
        {
            return Scene.FindByPath(name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            Tags.Check(tag);
            foreach (GameObject go in Scene.AllActiveObjects())
            {
                if (go.m_Tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            Tags.Check(tag);
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Scene.AllActiveObjects())
            {
                if (go.m_Tag == tag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Every primitive type gets a BoxCollider and a MeshFilter with no mesh set here. Unity
        /// gives Sphere a SphereCollider, Capsule and Cylinder a CapsuleCollider, and Plane and
        /// Quad a MeshCollider, and assigns the primitive's mesh.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    // The engine's built-in tags and the ones the project defines in its ProjectSettings/TagManager.asset.
    internal static class Tags
    {
        private static readonly string[] s_BuiltIn =
        {
            "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController"
        };
        private static readonly HashSet<string> s_Known = new HashSet<string>(s_BuiltIn);

        // Reads the "tags:" list ("- NAME" lines) of the project's TagManager.asset; without one, the built-in tags only.
        public static void Load(string path)
        {
            s_Known.Clear();
            s_Known.UnionWith(s_BuiltIn);
            if (!File.Exists(path))
            {
                return;
            }
            bool inTags = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string trimmed = line.Trim();
                if (inTags && trimmed.StartsWith("- "))
                {
                    s_Known.Add(trimmed.Substring(2).Trim());
                }
                else
                {
                    inTags = trimmed == "tags:";
                }
            }
        }

        public static void Check(string tag)
        {
            if (tag == null || !s_Known.Contains(tag))
            {
                throw new UnityException("Tag: " + tag + " is not defined.");
            }
        }
    }
}
