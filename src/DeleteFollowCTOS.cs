/*
 * Unfollow request under opcode 1805; the constructor writes the single long follow id as its
 * payload.
 */
using System.IO;

public class DeleteFollowCTOS : LinkWriteOnlyPacket
{
    private long followId;

    public DeleteFollowCTOS(long followIds) : base(1805)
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
