/*
 * Request coded EmHomemadeShutClickPraiseMsg whose only payload is the int template id, written
 * when the constructor runs.
 */
using System.IO;

public class HomemadeShutClickPraiseCTOS : LinkWriteOnlyPacket
{
    private int tempId;
    public HomemadeShutClickPraiseCTOS(int tempId)
        : base((int)EmProtocol.EmHomemadeShutClickPraiseMsg)
    {
        this.tempId = tempId;
        logic();
    }
    private void logic()
    {
        try
        {
            writeInt(tempId);
        }
        catch (IOException e)
        {
        }
    }
}
