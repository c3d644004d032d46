/*
 * Builds a forum fetch request whose only field, a long roleId, is written during construction.
 */
using System;
public class GetForumDataCTOS : LinkWriteOnlyPacket
{
    private Int64 roleId;
    public GetForumDataCTOS(Int64 roleIds) : base(139)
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
