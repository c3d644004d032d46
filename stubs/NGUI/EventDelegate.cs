// Stand-in for the UI toolkit (NGUI): EventDelegate, the callback lists that widgets run (onClick, onChange, onFinished).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;
    private MonoBehaviour mTarget;
    private string mMethodName;

    // A one-shot delegate is removed from its list after it has run once.
    public bool oneShot;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
    }

    public string methodName
    {
        get { return mMethodName; }
    }

    public bool isValid
    {
        get { return mCallback != null || ((object)mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    public void Set(Callback call)
    {
        mCallback = call;
        mTarget = call != null ? call.Target as MonoBehaviour : null;
        mMethodName = call != null ? call.Method.Name : null;
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mCallback = null;
        mTarget = target;
        mMethodName = methodName;
    }

    // Runs the callback, or the named method of the target. Returns false when there is nothing to run.
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if ((object)mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
            {
                // Only parameterless methods are looked up here, so a named method that takes
                // arguments is not found and Execute returns false; NGUI's own EventDelegate can
                // pass its stored parameters to such a method.
                MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(mTarget, null);
                    return true;
                }
            }
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        Callback call = obj as Callback;
        if (call != null)
        {
            return mCallback != null ? mCallback.Equals(call) : false;
        }
        EventDelegate other = obj as EventDelegate;
        if (other == null)
        {
            return false;
        }
        if (mCallback != null || other.mCallback != null)
        {
            return mCallback != null && mCallback.Equals(other.mCallback);
        }
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
    }

    public override string ToString()
    {
        return (mTarget != null ? mTarget.GetType().Name + "/" : "") + (mMethodName ?? "[delegate]");
    }

    // Runs every delegate of the list. The list may be changed by a callback while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null)
            {
                continue;
            }
            // An exception thrown by a callback leaves this loop, and the delegates after it do
            // not run; NGUI's own Execute catches the exception, logs it and goes on with the
            // list.
            del.Execute();
            if (del.oneShot)
            {
                list.Remove(del);
            }
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null)
        {
            return false;
        }
        foreach (EventDelegate del in list)
        {
            if (del != null && del.isValid)
            {
                return true;
            }
        }
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null)
        {
            return;
        }
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    // Adds the callback unless the list already holds it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(callback))
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        Add(list, ev, ev != null && ev.oneShot);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null)
        {
            return;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(ev))
            {
                return;
            }
        }
        ev.oneShot = oneShot;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Equals(ev))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
