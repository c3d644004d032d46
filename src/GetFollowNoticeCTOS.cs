/*
 * Notice list request under opcode 1807, carrying one type byte written by the constructor.
 */
using System.IO;

public class GetFollowNoticeCTOS : LinkWriteOnlyPacket
{
    private sbyte type;

    public GetFollowNoticeCTOS(sbyte types) : base(1807)
    {
        type = types;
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
