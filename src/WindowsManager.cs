/*
 * Keeps a static registry of windows keyed by prefab name so they can all be closed together, as
 * when returning to the login screen. Registering a window under a name already present replaces
 * the old entry, and removal uses the name the window itself reports.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

#region 窗口管理
public class WindowsManager
{
    private static Dictionary<string, IWindow> windowDic = new Dictionary<string, IWindow>();

    /// <summary>
    /// 添加窗口至窗口管理
    /// </summary>
    /// <param name="iwindow">IWindow接口</param>
    public static bool AddWindow(IWindow iwindow)
    {
        // Any exception, such as from a null window, is caught and reported as false.
        try
        {
            string iPrefabName = iwindow.getPrefabName();

            if (windowDic.ContainsKey(iPrefabName))
            {
                windowDic[iPrefabName] = iwindow;
                return true;
            }
            windowDic.Add(iPrefabName, iwindow);
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }

    }


    /// <summary>
    /// 从窗口管理内移除
    /// </summary>
    /// <param name="iwindow">IWindow接口</param>
    public static bool RemoveWindow(IWindow iwindow)
    {
        try
        {
            // Removing a window that was never registered still returns true; only null input or
            // an exception gives false.
            if (iwindow == null)
                return false;

            if (windowDic.ContainsKey(iwindow.getPrefabName()))
            {
                windowDic.Remove(iwindow.getPrefabName());
            }
            return true;
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    public static void CloseWindows()
    {
        try
        {
            // An exception from any window's close ends the loop and leaves later windows open,
            // yet the registry is still cleared below.
            foreach (string windowKey in windowDic.Keys)
            {
                IWindow window = windowDic[windowKey];

                if (window == null)
                    continue;
                window.close();
            }
        }
        catch (Exception ex)
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "" + ex.ToString());
        }
        Log4NetUitl.Logs(LevelLog.Debug, " 关闭所有已打开的窗口 CloseWindows");
        windowDic.Clear();
    }

    public static void BackToLogin()
    {

        // The registry is emptied before the socket closes and before the login window opens.
        CloseWindows();
        SocketMessage.CloseSocket(true);
        Window<GameLoginWnd>.Instance.Open();
    }
}
#endregion
