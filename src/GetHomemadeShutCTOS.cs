using System.IO;

public class GetHomemadeShutCTOS : LinkWriteOnlyPacket
{
    public GetHomemadeShutCTOS()
        : base(1401)
    {
    }

    /// <summary>
    /// Sends no fields. This must be called on purpose, because the constructor writes nothing.
    /// </summary>
    public void toDo()
    {
        try
        {
        }
        catch (IOException e)
        {
            throw;
        }
    }
}
