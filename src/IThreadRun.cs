/// <summary>
/// Work contract taking one untyped state argument, shaped like a thread-pool WaitCallback.
/// </summary>
public interface IThreadRun
{
    void runs(object stateInfo);
}
