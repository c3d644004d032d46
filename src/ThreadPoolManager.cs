/**
 * 定义线程池管理工具类
 * */
public class ThreadPoolManager
{
    /**
     * 构造器
     * 
     * */
    public ThreadPoolManager()
    {
        
    }
    /**
     * 添加线程操作
     * 
     * @param threadRun , ThreadRun(IThreadRun)
     * */
    public static void addThreadPool(IThreadRun threadRun)
    {
        // Wraps runs as the callback, so the pool calls it with a null state argument.
        System.Threading.WaitCallback waitCallback = new System.Threading.WaitCallback(threadRun.runs);
        // This returns at once, and runs executes later on a pool thread.
        System.Threading.ThreadPool.QueueUserWorkItem(waitCallback);
    }
}
