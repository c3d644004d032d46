/*
 * Request 1313 whose payload is one signed type byte, written when the constructor runs.
 */
using System.IO;

public class GetUploadRoleCTOS : LinkWriteOnlyPacket
{
    private sbyte type;
    public GetUploadRoleCTOS(sbyte type)
        : base(1313)
    {
        this.type = type;
        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(type);
        }
        catch (IOException e)
        {
        }
    }
}
