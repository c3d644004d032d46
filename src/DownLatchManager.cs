/*
 * Keeps a shared list of CountDownLatch objects and runs a background thread that releases the
 * ones that have timed out. getNewCountDownLatch creates and registers a latch, startLatch starts
 * the checking thread, and CloseLatchThread stops it. Every access to the list locks the list
 * itself.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class DownLatchManager
{
    /// <summary>
    /// 等待数组
    /// </summary>
    private static List<CountDownLatch> countDownLatchList = new List<CountDownLatch>();

    private static Thread thread;

    private static bool done = true;

    /// <summary>
    /// 得到计时线程对象
    /// </summary>
    /// <param name="counter">等待的线程数</param>
    /// <param name="timeOut">间隔时间</param>
    /// <returns>计算计时线程对象</returns>
    public static CountDownLatch getNewCountDownLatch(int counter, float timeOut)
    {
        // The timeOut argument becomes the latch's start time, which checkTimeOut compares against
        // Time.time.
        CountDownLatch obj = new CountDownLatch(counter, timeOut);
        lock (countDownLatchList)
        {
            countDownLatchList.Add(obj);
        }
        return obj;
    }

    /// <summary>
    /// 开启倒计时守护线程
    /// </summary>
    public static void startLatch()
    {
        thread = new Thread(checkDestroyLatch);
        thread.Name = "checkDestroyLatch";
        thread.Start();
    }

    /// <summary>
    /// 每过0.5秒检测一次倒计时线程对象，超时清空
    /// </summary>
    public static void checkDestroyLatch()
    {
        try
        {
            while (done)
            {
                // Checks every 500 ms; because of the break below, at most one timed-out latch is
                // released per pass.
                Thread.Sleep(500);
                lock (countDownLatchList)
                {
                for (int i = countDownLatchList.Count - 1; i >= 0; i--)
                {
                    CountDownLatch downLatchObj = countDownLatchList[i];

                    if (downLatchObj==null)
                    {
                        continue;
                    }

                    if (downLatchObj.checkTimeOut())
                    {
                        // Setting the counter to 1 before CountDown drops it to exactly 0,
                        // whatever count was left, so Await callers return.
                        downLatchObj.setCounter(1);
                        downLatchObj.CountDown();

                        // RemoveLatch takes the same lock again on this thread, which Monitor
                        // allows; breaking right after the removal keeps the loop from using
                        // shifted indexes.
                        RemoveLatch(downLatchObj);
                        break;
                    }
                }
                }
            }
        }
        catch (System.Exception e)
        {
            Log4NetUitl.Logs(LevelLog.Debug, "error：" + e);
        }
    }

    /// <summary>
    /// 去除倒计时对象
    /// </summary>
    /// <param name="countDownLatchOb">倒计时对象</param>
    public static void RemoveLatch(CountDownLatch countDownLatchOb)
    {
        lock (countDownLatchList)
        {
            if (countDownLatchList.Contains(countDownLatchOb))
            {
                countDownLatchList.Remove(countDownLatchOb);
            }
        }
    }

    /// <summary>
    /// 关闭倒计时线程
    /// </summary>
    public static void CloseLatchThread()
    {
        if (thread != null)
        {
            done = false;
            // Clearing done ends the loop at its next check; Abort raises ThreadAbortException in
            // the thread, and its catch logs it.
            thread.Abort();
            thread = null;
        }
    }
}
