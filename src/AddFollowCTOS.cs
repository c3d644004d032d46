/*
 * Follow request under opcode 1803; the constructor writes its payload, the long follow id,
 * immediately.
 */
using System.IO;
using UnityEngine;

public class AddFollowCTOS : LinkWriteOnlyPacket
{

    private long followId;


    public AddFollowCTOS(long followIds) : base(1803)
    {
        followId = followIds;
        logic();
    }

    private void logic()
    {
        // An IOException from writeLong is caught here, so the constructor still returns normally.
        try
        {
            writeLong(followId);

        }
        catch (IOException e)
        {

        }

    }

}
