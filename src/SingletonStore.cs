using System;
using System.Collections.Generic;

/// <summary>
/// The one instance of each singleton type, shared by Singleton&lt;T&gt; and ManagerClass&lt;T&gt;, so a
/// class reached through either gets the same object. Instances are made once, through their
/// constructor even when it is not public.
/// </summary>
internal static class SingletonStore
{
    private static readonly Dictionary<Type, object> sInstances = new Dictionary<Type, object>();
    private static readonly object sLock = new object();

    public static T Get<T>()
    {
        lock (sLock)
        {
            object instance;
            if (!sInstances.TryGetValue(typeof(T), out instance))
            {
                instance = Activator.CreateInstance(typeof(T), true);
                sInstances[typeof(T)] = instance;
            }
            return (T)instance;
        }
    }
}
