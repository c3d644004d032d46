/// <summary>
/// Contract for a unit of queued work, run through its single execute method.
/// </summary>
public interface IThreadQueue
{
    void execute();
}
