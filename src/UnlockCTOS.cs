/*
 * Request 1311 whose only payload is the int unlock id, written when the constructor runs.
 */
using System.IO;

public class UnlockCTOS : LinkWriteOnlyPacket
{
    private int unlockId;
    public UnlockCTOS(int unlockIds)
        : base(1311)
    {
        unlockId = unlockIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(unlockId);
        }
        catch (IOException e)
        {
        }
    }
}
