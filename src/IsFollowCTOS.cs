/*
 * Follow status query under opcode 1813; the constructor writes the long follow id as the only
 * payload.
 */
using System.IO;

public class IsFollowCTOS : LinkWriteOnlyPacket
{

    private long followId;


    public IsFollowCTOS(long followIds) : base(1813)
    {
        followId = followIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeLong(followId);

        }
        catch (IOException e)
        {

        }

    }
}
