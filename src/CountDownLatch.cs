/*
 * A counter that blocks waiting threads until it reaches zero, plus a check of whether more than
 * three seconds of game time have passed since a stored start time.
 */
using System.Threading;
using UnityEngine;

/// <summary>
/// 倒计时线程类
/// </summary>
public class CountDownLatch
{

    private object lockObj = new object();
    private int counter;
    private float time;

    public object parameter;


	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="counter">计数器</param>
	/// <param name="time">扫描开始时间</param>
	public CountDownLatch(int counter,float time)
    {
        this.counter = counter;
        this.time = time;
    }

    /// <summary>
    /// 让当前线程等待不直接中断，直到计时器为0，将继续执行
    /// </summary>
    public void Await()
    {
        lock (lockObj)
        {
            while (counter > 0)
            {
                // Wait releases the lock while it blocks; the loop rechecks counter after each
                // PulseAll wake-up.
                Monitor.Wait(lockObj);
            }
        }
    }


    /// <summary>
    /// 计数器减1，由发生的线程调用
    /// </summary>
    public void CountDown()
    {
        lock (lockObj)
        {
            counter--;
            // Wakes every waiter so that each can recheck whether counter has reached zero.
            Monitor.PulseAll(lockObj);
        }
    }

    /// <summary>
    /// 计数器
    /// </summary>
    /// <param name="counter"></param>
    public void setCounter(int counter)
    {
        this.counter = counter;
    }

    /// <summary>
    /// 判断倒计时是否超时3秒
    /// </summary>
    /// <returns>是否超时</returns>
    public bool checkTimeOut()
    {
        Log4NetUitl.unityLog("-------time:  " + time);
        Log4NetUitl.unityLog("-------Time.time:   "+Time.time);
        // time holds the Time.time value passed to the constructor, so this returns true once game
        // time exceeds it by more than 3 seconds.
        if (Time.time - time > 3)
        {
            return true;
        }

        return false;
    }
}
