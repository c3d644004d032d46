using System.IO;


/// <summary>
/// Mail list request, opcode 901, with an empty body.
/// </summary>
public class GetEmailCTOS : LinkWriteOnlyPacket
{
    public GetEmailCTOS() : base(901)
    {
        toDo();
    }

    public void toDo()
    {
        try
        {

        }
        catch (IOException e)
        {

        }

    }
}
