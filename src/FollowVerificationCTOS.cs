/*
 * Request under opcode 1819 whose payload is a type byte followed by a long email id, both written
 * in the constructor.
 */
using System.IO;

public class FollowVerificationCTOS : LinkWriteOnlyPacket
{
    private sbyte type;
    private long emailId;


    public FollowVerificationCTOS(sbyte types,long emailIds) : base(1819)
    {
        type = types;
        emailId = emailIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(type);
            writeLong(emailId);

        }
        catch (IOException e)
        {

        }

    }
}
