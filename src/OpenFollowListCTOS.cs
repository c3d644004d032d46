/*
 * Follow list request under opcode 1801 with no payload, so logic writes nothing.
 */
using System.IO;


public class OpenFollowListCTOS : LinkWriteOnlyPacket
{
    public OpenFollowListCTOS() : base(1801)
    {
        logic();
    }

    private void logic()
    {
        try
        {

        }
        catch (IOException e)
        {

        }

    }
}
