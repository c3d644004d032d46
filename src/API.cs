/*
 * Invokes Java methods through Unity's AndroidJavaClass bridge, on an object read from a static
 * field of a named Java class. The overloads that take only a method name fill in Unity's player
 * class and its currentActivity field, then forward to the full overloads. Each full overload logs
 * an error and returns without calling anything when the class or the field lookup yields null.
 */
using UnityEngine;

public class API
{
    static readonly string default_android_class_name = "com.unity3d.player.UnityPlayer";
    static readonly string default_android_activity_name = "currentActivity";
    public API()
    {
    }
    public static void CallMethod(string methodName, params object[] args)
    {
        // The arguments array is passed on as is, so the target method receives the same
        // parameters.
        CallMethod(default_android_class_name, default_android_activity_name, methodName, args);
    }
    public static void CallMethod(string className,string activityName, string methodName, params object[] args)
    {
        var androidClass = new AndroidJavaClass(className);
        if (null == androidClass)
        {
            
            Log4NetUitl.Logs(LevelLog.ERROR, "==API===CallMethod===  Null  androidClass =====" + className);
            
            return;
        }
        // activityName names a static field on the Java class, not a method.
        var androidObject = androidClass.GetStatic<AndroidJavaObject>(activityName);
        if (null == androidObject)
        {

            Log4NetUitl.Logs(LevelLog.ERROR, "==API===CallMethod===    Null  androidObject=====" + activityName);

            return;
        }
        // This is an instance call, and any Java return value is discarded.
        androidObject.Call(methodName, args);

    }
    public static void CallStaticMethod(string methodName, params object[] args)
    {
        CallStaticMethod(default_android_class_name, default_android_activity_name, methodName, args);
    }
    /// <summary>
    /// CallStaticMethod
    /// </summary>
    public static void CallStaticMethod(string className, string activityName, string methodName, params object[] args)
    {
        var androidClass = new AndroidJavaClass(className);
        if (null==androidClass)
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "==API===CallStaticMethod===  Null  androidClass =====" + className);
            
            return;
        }
        var androidObject = androidClass.GetStatic<AndroidJavaObject>(activityName);
        if (null==androidObject)
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "==API===CallStaticMethod===    Null  androidObject=====" + activityName);

            return;
        }
        // CallStatic runs a static method of the object's Java class rather than a method on this
        // instance.
        androidObject.CallStatic(methodName, args);

    }
}
