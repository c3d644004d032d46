/*
 * Request 413, written on construction as a fight-type byte, an int template id and a long role
 * id, in that order. Any IOException during writing is swallowed.
 */
using System.IO;

public class OpenHomemadeShutCTOS : LinkWriteOnlyPacket
{
    private sbyte fightType;

    private int dupTempId;

    private long roleId;
    public OpenHomemadeShutCTOS(sbyte fightTypes, int dupTempIds, long roleIds)
        : base(413)
    {
        fightType = fightTypes;
        dupTempId = dupTempIds;
        roleId = roleIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(fightType);
            writeInt(dupTempId);
            writeLong(roleId);
        }
        catch (IOException e)
        {
        }
    }
}
