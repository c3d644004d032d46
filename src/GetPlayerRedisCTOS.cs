/*
 * Builds a player profile request whose only field, a long roleId, is written when it is
 * constructed.
 */
using System;
public class GetPlayerRedisCTOS : LinkWriteOnlyPacket
{
    private Int64 roleId;
    public GetPlayerRedisCTOS(Int64 roleIds) : base(145)
    {
        roleId = roleIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeLong(roleId);
        }
        catch (System.IO.IOException e)
        {
        }
    }

}
