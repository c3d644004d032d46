// Stand-in for the Unity engine (UnityEngine): calling script methods by name (messages, lifecycle, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The most derived method of that name with that many parameters, any access level.
        public static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            (Type, string, int) key = (type, name, paramCount);
            MethodInfo found;
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out found))
                {
                    return found;
                }
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            lock (s_Cache)
            {
                s_Cache[key] = found;
            }
            return found;
        }

        // Calls a script method; an exception is printed and the caller goes on, as the engine does.
        public static void Call(Component target, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            if (routine != null && mb != null)
            {
                Coroutines.Start(mb, routine, null);
            }
        }

        public static bool CallLifecycle(MonoBehaviour target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            Call(target, m, null);
            return true;
        }

        public static void CallLifecycleIfAwoken(MonoBehaviour target, string name)
        {
            if (target.m_Awoken)
            {
                CallLifecycle(target, name);
            }
        }

        public static bool HasMethod(MonoBehaviour target, string name)
        {
            return FindMethod(target.GetType(), name, 0) != null;
        }

        private static bool Deliver(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in new List<Component>(go.m_Components))
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), methodName, 1);
                if (m != null && (hasValue || FindMethod(mb.GetType(), methodName, 0) == null))
                {
                    ParameterInfo p = m.GetParameters()[0];
                    object arg = value;
                    if (arg != null && !p.ParameterType.IsInstanceOfType(arg))
                    {
                        try
                        {
                            arg = Convert.ChangeType(arg, p.ParameterType);
                        }
                        catch (Exception)
                        {
                            Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name + ": argument of the wrong type");
                            continue;
                        }
                    }
                    else if (arg == null && p.ParameterType.IsValueType)
                    {
                        arg = Activator.CreateInstance(p.ParameterType);
                    }
                    Call(mb, m, new object[] { arg });
                    received = true;
                    continue;
                }
                m = FindMethod(mb.GetType(), methodName, 0);
                if (m != null)
                {
                    Call(mb, m, null);
                    received = true;
                }
            }
            return received;
        }

        // An animation event: the argument is the event's parameter of the receiving method's type.
        public static void SendAnimationEvent(GameObject go, AnimationEvent e)
        {
            // A game object with no script that has the event's method is skipped silently in this
            // stub, whereas Unity logs an error that the animation event has no receiver.
            foreach (Component c in new List<Component>(go.m_Components))
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), e.functionName, 1);
                if (m != null)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    object arg = p == typeof(int) ? (object)e.intParameter
                        : p == typeof(float) ? (object)e.floatParameter
                        : p == typeof(string) ? (object)e.stringParameter
                        : p == typeof(AnimationEvent) ? (object)e
                        : typeof(Object).IsAssignableFrom(p) ? (object)e.objectReferenceParameter
                        : null;
                    Call(mb, m, new object[] { arg });
                    continue;
                }
                m = FindMethod(mb.GetType(), e.functionName, 0);
                if (m != null)
                {
                    Call(mb, m, null);
                }
            }
        }

        public static void Send(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            if (go == null || go.m_Destroyed)
            {
                return;
            }
            bool received = go.activeInHierarchy && Deliver(go, methodName, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static void SendUpwards(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = go.transform; (object)t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.activeInHierarchy && Deliver(t.m_GameObject, methodName, value, hasValue))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static void Broadcast(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (Transform t in Scene.TreeTransforms(go.transform))
            {
                if (t.m_GameObject.activeInHierarchy && Deliver(t.m_GameObject, methodName, value, hasValue))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }
    }
}
