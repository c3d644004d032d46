/**
 * 队列操作管理器
 * 
 * 先注册一个队列，然后在主线程中让队列遍历执行
 * */
public class ThreadQueueManager
{
    /*任务操作队列*/
    private static System.Collections.Generic.Queue<IThreadQueue> handleQueue = new System.Collections.Generic.Queue<IThreadQueue>();

    /*下标序号*/
    private static int indexsNum = 0;
    
    public ThreadQueueManager()
    {

    }
    /**
     * 添加队列
     * 1.把一个队列加入一个handleQueue队列中
     * 
     * @param threadQueue 线程队列对象
     * */
    public static void addHandleQueue(IThreadQueue threadQueue)
    {
        // The lock lets other threads enqueue while the main thread dequeues. indexsNum rises
        // before the null check, so it counts every call, including the dropped null ones.
        lock (handleQueue)
        {
            indexsNum++;
            if (null == threadQueue)
            {
                return;
            }
            handleQueue.Enqueue(threadQueue);
        }
    }

    /**
    * 主线程遍历
    * */
    public static void mainThreadExecute()
    {
        IThreadQueue threadQueue;
        lock (handleQueue)
        {
            if (handleQueue.Count < 1)
            {
                return;
            }
            // Each call takes at most one item, so a backlog drains one task per call.
            threadQueue = handleQueue.Dequeue();
        }

        if (null == threadQueue)
        {
            return;
        }
        // execute runs outside the lock so other threads can keep enqueuing while it works.
        threadQueue.execute();
    }
}
