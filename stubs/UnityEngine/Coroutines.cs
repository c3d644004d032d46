// Stand-in for the Unity engine (UnityEngine): coroutines, their yield instructions, and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Step has no case for this type, so a coroutine that yields it waits one frame and resumes in
    /// the frame's normal coroutine pass after Update. Unity instead resumes it after the next
    /// FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_Until;

        public WaitForSecondsRealtime(float time)
        {
            m_Until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < m_Until; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_Predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_Predicate(); }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;

        // What the coroutine waits for.
        internal int m_WaitFrame;
        internal float m_WaitUntilTime = -1f;
        internal bool m_WaitEndOfFrame;
        internal object m_WaitObject;

        internal Coroutine()
        {
        }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> s_All = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.m_Destroyed || (object)owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy || !owner.m_GameObject.m_InScene)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_MethodName = methodName;
            c.m_Root = routine;
            c.m_Stack.Push(routine);
            s_All.Add(c);
            Step(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_All)
            {
                if (c.m_Owner == (object)owner && c.m_Root == routine)
                {
                    c.m_Done = true;
                }
            }
        }

        public static void Stop(Coroutine c)
        {
            if (c != null)
            {
                c.m_Done = true;
            }
        }

        // By name, only the coroutines started with that name (as the engine does).
        public static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_All)
            {
                if (c.m_Owner == (object)owner && c.m_MethodName != null && c.m_MethodName == methodName)
                {
                    c.m_Done = true;
                }
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_All)
            {
                if (c.m_Owner == (object)owner)
                {
                    c.m_Done = true;
                }
            }
        }

        public static void StopAllEverywhere()
        {
            foreach (Coroutine c in s_All)
            {
                c.m_Done = true;
            }
            s_All.Clear();
        }

        // Runs the waiting coroutines whose wait is over (endOfFrame: only those waiting for the frame's end).
        public static void Run(bool endOfFrame)
        {
            List<Coroutine> snapshot = new List<Coroutine>(s_All);
            foreach (Coroutine c in snapshot)
            {
                if (c.m_Done)
                {
                    continue;
                }
                MonoBehaviour owner = c.m_Owner;
                if (owner.m_Destroyed || (object)owner.m_GameObject == null || owner.m_GameObject.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
                {
                    c.m_Done = true;
                    continue;
                }
                if (c.m_WaitEndOfFrame != endOfFrame)
                {
                    continue;
                }
                if (!Ready(c))
                {
                    continue;
                }
                Step(c);
            }
            s_All.RemoveAll(x => x.m_Done);
        }

        private static bool Ready(Coroutine c)
        {
            if (c.m_WaitEndOfFrame)
            {
                return true;
            }
            if (Scene.FrameIndex <= c.m_WaitFrame)
            {
                return false;
            }
            if (c.m_WaitUntilTime >= 0f && Time.time < c.m_WaitUntilTime)
            {
                return false;
            }
            object w = c.m_WaitObject;
            if (w == null)
            {
                return true;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_Done;
            }
            if (w is WWW)
            {
                return ((WWW)w).isDone;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            if (w is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)w).keepWaiting;
            }
            return true;
        }

        // Advances the coroutine until it yields something to wait for, or ends.
        private static void Step(Coroutine c)
        {
            c.m_WaitUntilTime = -1f;
            c.m_WaitEndOfFrame = false;
            c.m_WaitObject = null;
            while (!c.m_Done && c.m_Stack.Count > 0)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.m_Done = true;
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!more)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    c.m_Stack.Push((IEnumerator)y);
                    continue;
                }
                c.m_WaitFrame = Scene.FrameIndex;
                if (y is WaitForSeconds)
                {
                    c.m_WaitUntilTime = Time.time + ((WaitForSeconds)y).m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.m_WaitEndOfFrame = true;
                }
                else if (y is Coroutine || y is WWW || y is AsyncOperation || y is CustomYieldInstruction)
                {
                    c.m_WaitObject = y;
                    if (y is Coroutine && ((Coroutine)y).m_Done)
                    {
                        // Already over: go on next frame.
                        c.m_WaitObject = null;
                    }
                }
                return;
            }
            c.m_Done = true;
        }
    }

    internal static class Invokes
    {
        private class Timer
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
            public bool Cancelled;
        }

        private static readonly List<Timer> s_Timers = new List<Timer>();

        public static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            Timer t = new Timer();
            t.Owner = owner;
            t.Method = method;
            t.Due = Time.time + Math.Max(0f, time);
            t.Repeat = repeat;
            s_Timers.Add(t);
        }

        public static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Timer t in s_Timers)
            {
                if (t.Owner == (object)owner && (method == null || t.Method == method))
                {
                    t.Cancelled = true;
                }
            }
        }

        public static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Timer t in s_Timers)
            {
                if (!t.Cancelled && t.Owner == (object)owner && (method == null || t.Method == method))
                {
                    return true;
                }
            }
            return false;
        }

        public static void Clear()
        {
            s_Timers.Clear();
        }

        public static void Run()
        {
            List<Timer> snapshot = new List<Timer>(s_Timers);
            foreach (Timer t in snapshot)
            {
                if (t.Cancelled)
                {
                    continue;
                }
                if (t.Owner.m_Destroyed)
                {
                    t.Cancelled = true;
                    continue;
                }
                if (Time.time < t.Due)
                {
                    continue;
                }
                if (t.Repeat > 0f)
                {
                    t.Due += t.Repeat;
                    if (t.Due < Time.time)
                    {
                        t.Due = Time.time + t.Repeat;
                    }
                }
                else
                {
                    t.Cancelled = true;
                }
                System.Reflection.MethodInfo m = Messages.FindMethod(t.Owner.GetType(), t.Method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + t.Owner.GetType().Name + "." + t.Method + " couldn't be called.");
                    t.Cancelled = true;
                    continue;
                }
                Messages.Call(t.Owner, m, null);
            }
            s_Timers.RemoveAll(x => x.Cancelled);
        }
    }
}
