/*
 * Signature request under opcode 157; the constructor writes a short type and then a long role id.
 */
using System.IO;


public class GetOpenAutographCTOS : LinkWriteOnlyPacket
{
    private short type;
    private long roleId;//type=2时不为null

    public GetOpenAutographCTOS(short types,long roleIds) : base(157)
    {
        type = types;
        roleId = roleIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeShort(type);
            writeLong(roleId);
        }
        catch (IOException e)
        {

        }

    }
}
