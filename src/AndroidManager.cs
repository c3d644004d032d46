/*
 * Singleton that forwards static method calls to API.CallMethod only when running on Android; on
 * any other platform the call does nothing.
 */
using UnityEngine;

public class AndroidManager : AbsBehaviour<AndroidManager>
{


    protected virtual string javaClassName
    {
        get
        {
            return string.Empty;
        }
    }

    public void CallStaticMethod(string methodName, params object[] args)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            API.CallMethod(methodName, args);
        }
    }

}
