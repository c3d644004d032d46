/*
 * Request under opcode 1817 that writes the follow type as a single int when it is constructed.
 */
using System.IO;

public class UpdateFollowTypeCTOS : LinkWriteOnlyPacket
{
    private int followType;

    public UpdateFollowTypeCTOS(int followTypes) : base(1817)
    {
        followType = followTypes;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(followType);

        }
        catch (IOException e)
        {

        }

    }
}
