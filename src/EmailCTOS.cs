/*
 * Email action request under opcode 903; the constructor writes a type byte followed by the long
 * email id.
 */
using System.IO;


public class EmailCTOS : LinkWriteOnlyPacket
{
    private byte type;
    private long emailId;

    public EmailCTOS(byte type, long emailId) : base(903)
    {
        this.type = type;
        this.emailId = emailId;
        toDo();
    }

    public void toDo()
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
