/*
 * Routes log messages either to a lazily created log4net helper or straight to the Unity console.
 * The helper is built on the first Logs call, with a folder under persistentDataPath and the ip
 * field. Changing ip after that call has no effect on the helper.
 */
using UnityEngine;
using log4net;
using log4net.Config;

public class Log4NetUitl
{
    public static string ip =  "192.168.1.109";
    private static MyLogHelper log = null;

    private static MyLogHelper Log()
    {
        if (log == null)
        {
            log = new MyLogHelper(typeof(Log4NetUitl));
            log.UpdateFolder(Application.persistentDataPath + "/log/", ip);
        }
        return log;
    }


    /// <summary>
    /// 日志报处
    /// </summary>
    /// <param name="type">Debug 普通调试, Info 一般, Warn 警告, ERROR 错误, FATAL 致命</param>
    /// <param name="message"></param>
    public static void Logs(LevelLog type, string message)
    {
        // Any level without its own case is written as Debug.
        switch (type)
        {
            case LevelLog.Debug:
                Log().Debug(message);
                break;
            case LevelLog.Info:
                Log().Info(message);
                break;
            case LevelLog.Warn:
                Log().Warn(message);
                break;
            case LevelLog.ERROR:
                Log().Error(message);
                break;
            case LevelLog.FATAL:
                Log().Fatal(message);
                break;
            default:
                Log().Debug(message);
                break;
        }
    }

    /// <summary>
    /// The second parameter is ignored, and only the message reaches the Unity console.
    /// </summary>
    public static void unityLog(object message, object ob = null)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void unityLogWarning(object message, object ob = null)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    public static void unityLogError(object message, object ob = null)
    {
        UnityEngine.Debug.LogError(message);
    }
}
