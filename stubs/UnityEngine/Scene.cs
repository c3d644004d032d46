// Stand-in for the Unity engine (UnityEngine): the scene tree and the lifecycle calls the engine makes on scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        private static readonly List<Transform> s_Roots = new List<Transform>();

        private class PendingDestroy
        {
            public Object Target;
            public float Due;
        }

        private static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();

        // Set while Resources builds a template: new objects are then outside the scene.
        internal static bool BuildingTemplate;

        // Counts the frames run by EngineHost.Frame (coroutines wait on it).
        internal static int FrameIndex;

        // The object a component is being created for, so its constructor already knows it.
        [ThreadStatic]
        internal static GameObject Constructing;

        // ---- tree ----

        public static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go.transform))
            {
                s_Roots.Add(go.transform);
            }
        }

        public static List<Transform> RootTransforms(Transform t)
        {
            return s_Roots.Contains(t) ? s_Roots : null;
        }

        public static List<GameObject> Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in s_Roots)
            {
                list.Add(t.m_GameObject);
            }
            return list;
        }

        public static List<Transform> TreeTransforms(Transform root)
        {
            List<Transform> list = new List<Transform>();
            AddTree(root, list);
            return list;
        }

        private static void AddTree(Transform t, List<Transform> list)
        {
            list.Add(t);
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                AddTree(t.m_Children[i], list);
            }
        }

        public static List<Transform> SceneTransforms()
        {
            List<Transform> list = new List<Transform>();
            foreach (Transform r in new List<Transform>(s_Roots))
            {
                AddTree(r, list);
            }
            return list;
        }

        public static List<GameObject> AllActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in SceneTransforms())
            {
                if (t.m_GameObject.activeInHierarchy && !t.m_GameObject.m_Destroyed)
                {
                    list.Add(t.m_GameObject);
                }
            }
            return list;
        }

        public static List<Component> CollectTree(GameObject go)
        {
            List<Component> list = new List<Component>();
            foreach (Transform t in TreeTransforms(go.transform))
            {
                list.AddRange(t.m_GameObject.m_Components);
            }
            return list;
        }

        public static List<Component> ComponentsInChildren(GameObject go, Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            foreach (Transform t in TreeTransforms(go.transform))
            {
                GameObject g = t.m_GameObject;
                if (!includeInactive && !g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in g.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        public static GameObject FindByPath(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool absolute = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in AllActiveObjects())
            {
                if (go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.m_GameObject.name != parts[i])
                    {
                        ok = false;
                        break;
                    }
                }
                if (ok && absolute && (object)t.m_Parent != null)
                {
                    ok = false;
                }
                if (ok)
                {
                    return go;
                }
            }
            return null;
        }

        public static List<Object> FindObjects(Type type, bool firstOnly)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in AllActiveObjects())
            {
                if (type.IsInstanceOfType(go))
                {
                    list.Add(go);
                }
                else
                {
                    foreach (Component c in go.m_Components)
                    {
                        if (!c.m_Destroyed && type.IsInstanceOfType(c))
                        {
                            list.Add(c);
                        }
                    }
                }
                if (firstOnly && list.Count > 0)
                {
                    break;
                }
            }
            return list;
        }

        private static void SetInScene(Transform t, bool inScene)
        {
            foreach (Transform x in TreeTransforms(t))
            {
                x.m_GameObject.m_InScene = inScene;
            }
        }

        private static bool Live(GameObject go)
        {
            return go.m_InScene && !go.m_Destroyed && !go.m_Dying && go.activeInHierarchy;
        }

        public static void SetParent(Transform child, Transform parent, bool worldPositionStays)
        {
            if (child.m_Destroyed)
            {
                return;
            }
            if (parent != null && parent.m_Destroyed)
            {
                parent = null;
            }
            if (parent != null && parent.IsChildOf(child))
            {
                Debug.LogError("Cannot make '" + child.name + "' a child of its own child.");
                return;
            }
            GameObject go = child.m_GameObject;
            bool wasLive = Live(go);
            List<Component> before = wasLive ? CollectTree(go) : null;
            Vector3 pos = child.position;
            Quaternion rot = child.rotation;
            Vector3 scale = child.lossyScale;
            if ((object)child.m_Parent != null)
            {
                child.m_Parent.m_Children.Remove(child);
            }
            else
            {
                s_Roots.Remove(child);
            }
            child.m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(child);
                if (go.m_InScene != parent.m_GameObject.m_InScene)
                {
                    SetInScene(child, parent.m_GameObject.m_InScene);
                }
            }
            else if (go.m_InScene)
            {
                s_Roots.Add(child);
            }
            if (worldPositionStays)
            {
                child.position = pos;
                child.rotation = rot;
                Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
                child.m_LocalScale = new Vector3(ps.x != 0f ? scale.x / ps.x : scale.x, ps.y != 0f ? scale.y / ps.y : scale.y, ps.z != 0f ? scale.z / ps.z : scale.z);
            }
            bool isLive = Live(go);
            if (wasLive && !isLive)
            {
                OnTreeDeactivated(go, before);
            }
            else if (!wasLive && isLive)
            {
                OnTreeActivated(go);
            }
        }

        // ---- lifecycle ----

        public static void OnTreeActivated(GameObject root)
        {
            if (!root.m_InScene)
            {
                return;
            }
            List<Animation> autoPlay = new List<Animation>();
            foreach (Transform t in TreeTransforms(root.transform))
            {
                GameObject g = t.m_GameObject;
                foreach (Component c in new List<Component>(g.m_Components))
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Wake(mb);
                    }
                    Animation anim = c as Animation;
                    if (anim != null && anim.playAutomatically && anim.clip != null && Live(g))
                    {
                        autoPlay.Add(anim);
                    }
                }
            }
            // An Animation plays its default clip when its object goes live (and so ends, firing the clip's events).
            foreach (Animation anim in autoPlay)
            {
                if (!anim.m_Destroyed && Live(anim.gameObject))
                {
                    anim.Play(anim.clip.name);
                }
            }
        }

        // Awake once and OnEnable, if the behaviour's object is live.
        private static void Wake(MonoBehaviour mb)
        {
            GameObject g = mb.m_GameObject;
            if (mb.m_Destroyed || (object)g == null || !Live(g))
            {
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.CallLifecycle(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && Live(g))
            {
                mb.m_OnEnableCalled = true;
                Messages.CallLifecycle(mb, "OnEnable");
            }
        }

        public static void OnTreeDeactivated(GameObject root, List<Component> wasLive)
        {
            foreach (Component c in wasLive)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    continue;
                }
                Coroutines.StopAll(mb);
                if (mb.m_OnEnableCalled && !mb.m_Destroyed && !Live(mb.m_GameObject))
                {
                    mb.m_OnEnableCalled = false;
                    Messages.CallLifecycle(mb, "OnDisable");
                }
            }
        }

        public static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || (object)mb.m_GameObject == null || !Live(mb.m_GameObject))
            {
                return;
            }
            if (mb.m_Enabled)
            {
                Wake(mb);
            }
            else if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Messages.CallLifecycle(mb, "OnDisable");
            }
        }

        public static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.FullName));
                return null;
            }
            if (go.m_Destroyed)
            {
                return null;
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (need != null && !need.IsAbstract && go.GetComponent(need) == null)
                    {
                        AddComponent(go, need);
                    }
                }
            }
            Component c = CreateComponent(go, type);
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Wake(mb);
            }
            return c;
        }

        private static Component CreateComponent(GameObject go, Type type)
        {
            GameObject saved = Constructing;
            Constructing = go;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = go;
                return c;
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            finally
            {
                Constructing = saved;
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Transform t in SceneTransforms())
            {
                GameObject g = t.m_GameObject;
                if (!g.activeInHierarchy || g.m_Destroyed)
                {
                    continue;
                }
                foreach (Component c in g.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        public static void RunStarts()
        {
            for (int round = 0; round < 4; round++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (mb.m_Awoken && !mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && Live(mb.m_GameObject))
                    {
                        mb.m_Started = true;
                        any = true;
                        Messages.CallLifecycle(mb, "Start");
                    }
                }
                if (!any)
                {
                    break;
                }
            }
        }

        public static void RunUpdate(string method)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && Live(mb.m_GameObject))
                {
                    Messages.CallLifecycle(mb, method);
                }
            }
        }

        // After a camera has rendered (nothing is drawn here), the scripts on its object get OnPostRender.
        public static void RunPostRender()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && Live(mb.m_GameObject))
                {
                    Camera camera = mb.m_GameObject.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        Messages.CallLifecycle(mb, "OnPostRender");
                    }
                }
            }
        }

        public static void SendToAll(string method, object arg, bool hasArg)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = hasArg ? Messages.FindMethod(mb.GetType(), method, 1) : null;
                if (m != null)
                {
                    Messages.Call(mb, m, new object[] { arg });
                    continue;
                }
                m = Messages.FindMethod(mb.GetType(), method, 0);
                if (m != null)
                {
                    Messages.Call(mb, m, null);
                }
            }
        }

        // ---- destroy ----

        // Templates loaded by Resources are assets: the engine refuses to destroy them.
        private static bool IsAsset(Object obj)
        {
            GameObject go = obj as GameObject;
            if ((object)go == null && obj is Component)
            {
                go = ((Component)obj).m_GameObject;
            }
            if ((object)go != null && !go.m_InScene)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return true;
            }
            return false;
        }

        public static void ScheduleDestroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_Destroyed || obj.m_Dying || IsAsset(obj))
            {
                return;
            }
            PendingDestroy p = new PendingDestroy();
            p.Target = obj;
            p.Due = Time.time + Math.Max(0f, t);
            s_PendingDestroys.Add(p);
        }

        public static void RunDestroys()
        {
            List<PendingDestroy> due = new List<PendingDestroy>();
            foreach (PendingDestroy p in s_PendingDestroys)
            {
                if (p.Due <= Time.time)
                {
                    due.Add(p);
                }
            }
            foreach (PendingDestroy p in due)
            {
                s_PendingDestroys.Remove(p);
                DestroyNow(p.Target);
            }
        }

        public static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed || obj.m_Dying || IsAsset(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                c.m_Dying = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null)
                {
                    Retire(mb);
                    Messages.CallLifecycleIfAwoken(mb, "OnDestroy");
                }
                c.m_Destroyed = true;
                if ((object)c.m_GameObject != null)
                {
                    c.m_GameObject.m_Components.Remove(c);
                }
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void Retire(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            Invokes.Cancel(mb, null);
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Messages.CallLifecycle(mb, "OnDisable");
            }
        }

        // OnDisable then OnDestroy on every script of the tree (while it still answers as alive), then it is gone.
        private static void DestroyGameObject(GameObject go)
        {
            List<Transform> tree = TreeTransforms(go.transform);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (Transform t in tree)
            {
                t.m_GameObject.m_Dying = true;
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    c.m_Dying = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.m_Destroyed)
                    {
                        behaviours.Add(mb);
                    }
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                Retire(mb);
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                Messages.CallLifecycleIfAwoken(mb, "OnDestroy");
            }
            foreach (Transform t in tree)
            {
                t.m_GameObject.m_Destroyed = true;
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    c.m_Destroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null)
                    {
                        Coroutines.StopAll(mb);
                        Invokes.Cancel(mb, null);
                    }
                }
            }
            Transform tr = go.transform;
            if ((object)tr.m_Parent != null)
            {
                tr.m_Parent.m_Children.Remove(tr);
            }
            else
            {
                s_Roots.Remove(tr);
            }
        }

        public static void MarkDontDestroy(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).m_GameObject;
            }
            if (go != null)
            {
                // For a child object this marks its root, whereas Unity applies DontDestroyOnLoad
                // only to root objects (or components on them) and warns otherwise.
                go.transform.root.m_GameObject.m_DontDestroy = true;
            }
        }

        public static void Reset()
        {
            foreach (Transform t in new List<Transform>(s_Roots))
            {
                DestroyNow(t.m_GameObject);
            }
            s_Roots.Clear();
            s_PendingDestroys.Clear();
            Coroutines.StopAllEverywhere();
            Invokes.Clear();
        }

        // ---- instantiate ----

        public static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (srcGo == null)
            {
                srcGo = srcComp.m_GameObject;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceComparer.Instance);
            GameObject root = CloneObjects(srcGo.transform, map);
            CopyFields(map);
            root.name = srcGo.name + "(Clone)";
            Transform rt = root.transform;
            if (parent != null && !parent.m_Destroyed)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (!parent.m_GameObject.m_InScene)
                {
                    SetInScene(rt, false);
                }
                if (worldStays)
                {
                    Vector3 pos = srcGo.transform.position;
                    Quaternion rot = srcGo.transform.rotation;
                    rt.position = pos;
                    rt.rotation = rot;
                }
            }
            else
            {
                s_Roots.Add(rt);
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
            }
            if (rotation.HasValue)
            {
                rt.rotation = rotation.Value;
            }
            if (Live(root))
            {
                OnTreeActivated(root);
            }
            return srcComp != null ? (Object)map[srcComp] : root;
        }

        private static GameObject CloneObjects(Transform src, Dictionary<object, object> map)
        {
            GameObject s = src.m_GameObject;
            GameObject d = new GameObject(s.name, true, false);
            d.m_ActiveSelf = s.m_ActiveSelf;
            d.layer = s.layer;
            d.SetTagUnchecked(s.tag);
            d.hideFlags = s.hideFlags;
            Transform dt = d.transform;
            dt.m_LocalPosition = src.m_LocalPosition;
            dt.m_LocalRotation = src.m_LocalRotation;
            dt.m_LocalScale = src.m_LocalScale;
            map[s] = d;
            map[src] = dt;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = CreateComponent(d, c.GetType());
                Behaviour b = copy as Behaviour;
                if (b != null)
                {
                    b.m_Enabled = ((Behaviour)c).m_Enabled;
                }
                d.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_Children)
            {
                if (child.m_GameObject.m_Destroyed)
                {
                    continue;
                }
                GameObject cd = CloneObjects(child, map);
                cd.transform.m_Parent = dt;
                dt.m_Children.Add(cd.transform);
            }
            return d;
        }

        private static void CopyFields(Dictionary<object, object> map)
        {
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                Component src = pair.Key as Component;
                if (src == null || src is Transform)
                {
                    continue;
                }
                Component dst = (Component)pair.Value;
                for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                {
                    // Every instance field declared below the engine base classes is copied,
                    // private and non-serialized ones included (only delegate fields are skipped);
                    // Unity's Instantiate copies just serialized fields and leaves the others at
                    // what the clone's own constructor and initializers give.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            continue;
                        }
                        object value = f.GetValue(src);
                        bool keep;
                        object copied = CopyValue(value, map, 0, out keep);
                        if (!keep || f.GetValue(dst) == null)
                        {
                            f.SetValue(dst, copied);
                        }
                    }
                }
            }
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
        }

        // A field value for the copy: objects of the copied tree are re-pointed to their copies; lists and arrays
        // are new containers; serializable plain classes are copied; values the engine would not copy keep the
        // copy's own (keep = true).
        private static object CopyValue(object value, Dictionary<object, object> map, int depth, out bool keep)
        {
            keep = false;
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            Object o = value as Object;
            if (o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            Type type = value.GetType();
            if (type.IsValueType)
            {
                return value;
            }
            if (value is Delegate)
            {
                return value;
            }
            if (depth > 8)
            {
                return value;
            }
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = (Array)arr.Clone();
                if (!type.GetElementType().IsValueType && arr.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        bool k;
                        copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1, out k), i);
                    }
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in src)
                {
                    bool k;
                    copy.Add(CopyValue(item, map, depth + 1, out k));
                }
                return copy;
            }
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly && !(value is IEnumerable))
            {
                object copy;
                try
                {
                    copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
                }
                catch (Exception)
                {
                    return value;
                }
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        bool k;
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1, out k));
                    }
                }
                return copy;
            }
            keep = depth == 0;
            return value;
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
