/// <summary>
/// Pool work item that prints its constructor number to the console.
/// </summary>
public class ThreadRun : IThreadRun
{
    private int num;
    public ThreadRun(int num)
    {
        this.num = num;
    }
    public void runs(System.Object stateInfo)
    {
        System.Console.WriteLine("==================" + num);
    }
}
