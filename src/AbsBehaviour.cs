/*
 * Per-type singleton base for MonoBehaviours: Instance creates a T with new when none is stored,
 * and Awake replaces the stored value with this component cast to T.
 */
using UnityEngine;

public abstract class AbsBehaviour<T> : MonoBehaviour where T : class, new()
{
    private static T msInstance;

    protected AbsBehaviour()
    {
    }

    public static T Instance
    {
        get
        {
            T instance = msInstance;
            if (instance == null)
            {
                instance = new T();
                msInstance = instance;
            }
            return instance;
        }
    }

    private void Awake()
    {
        msInstance = this as T;
    }


}
