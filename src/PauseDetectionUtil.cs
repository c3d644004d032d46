/*
 * Handles the app pausing and resuming. Pausing records a timestamp in seconds. Resuming after
 * more than 8 minutes returns to login. Otherwise, if the socket check fails, it closes the ladder
 * and waiting windows and brings up the game start window.
 */
using System;
using UnityEngine;
public class PauseDetectionUtil
{
     public static long timeStamp=0;
    public PauseDetectionUtil()
	{
	}

    public static long GetTimeStamp(bool bflag = true)
    {
        // Counts from DateTime.MinValue rather than from the Unix epoch, so the value is only
        // useful as a difference between two calls.
        TimeSpan ts = DateTime.UtcNow - DateTime.MinValue;
        long timeStamp = bflag ? Convert.ToInt64(ts.TotalSeconds) : Convert.ToInt64(ts.TotalMilliseconds);
        return timeStamp;
    }

    public static void OnPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            //游戏暂停
            Log4NetUitl.unityLog("游戏暂停 一切停止");
            timeStamp = PauseDetectionUtil.GetTimeStamp(true);
            Log4NetUitl.unityLog("timeStamp: " + timeStamp);
            Log4NetUitl.Logs(LevelLog.Debug, "游戏暂停 一切停止");
        }
        else
        {
            //游戏开始
            Log4NetUitl.unityLog("游戏开始  万物生机");
            //获取当前游戏继续时的时间戳
            long cunntStamp = PauseDetectionUtil.GetTimeStamp(true);
            Log4NetUitl.unityLog("cunntStamp: " + cunntStamp);

            //和暂停时的时间戳做减法 用得值 大于 8分钟 
            long temp = cunntStamp - timeStamp;

            // timeStamp starts at 0, so a resume with no recorded pause gives a huge difference
            // and goes to login; 480 seconds is the 8-minute limit.
            Log4NetUitl.Logs(LevelLog.Debug, "游戏开始到 " + temp + " 秒了");

            //大于 直接跳会登录界面  
            if (temp > 480)
            {
                Log4NetUitl.Logs(LevelLog.Debug, "超时...回到登录界面");
                WindowsManager.BackToLogin();
                return;
            }

            if (!SocketMessage.checkSocket())
            {
                //检查socket链接  信号不好 会自动关闭 竞技场  快速配对

                bool flag = false;
                // The windows are closed only while the qualifying window is absent; flag records
                // that they were closed, so the start window is then opened or shown.
                if (Window<LadderWnd>.Exist || Window<WaitingWnd>.Exist)
                {
                    if (!Window<QualifyingWnd>.Exist)
                    {
                        Window<LadderWnd>.Instance.Close(true);
                        Window<WaitingWnd>.Instance.Close(true);
                        flag = true;
                    }
                }

                //判断连接 如果exception 自动关闭链接  替换Socket.sendBuff ， 服务器会清除链接   关闭 匹配  弹出重连面板

                if (flag)
                {
                    if (!Window<GameStartWnd>.Exist)
                    {
                        Window<GameStartWnd>.Instance.Open();
                    }else
                    {
                        Window<GameStartWnd>.Instance.Show();
                    }
                }
            }
        }
    }
}
