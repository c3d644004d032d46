/*
 * Keeps the screen awake, and later restores the earlier sleep timeout.
 */
using UnityEngine;

public class ScreenSleepUtil{
    private static int sleepNum=5;
public ScreenSleepUtil()
{}
    //关闭玩家手机屏幕常亮
    public static void ScreenNotSleep()
    {
        if (Screen.sleepTimeout != SleepTimeout.NeverSleep)
        {
            // The timeout is saved only when it is not already NeverSleep; if it was never saved,
            // ScreenSleep restores the default of 5.
            sleepNum = Screen.sleepTimeout;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }

    //恢复玩家手机休眠设置
    public static void ScreenSleep()
    {
        if (Screen.sleepTimeout == SleepTimeout.NeverSleep)
        {
            Screen.sleepTimeout = sleepNum;
        }
    }
    
}
