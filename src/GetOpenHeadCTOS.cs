/*
 * Builds a head image request for a given roleId, writing a short type and then the long roleId at
 * construction.
 */
using System;
using UnityEngine;
public class GetOpenHeadCTOS : LinkWriteOnlyPacket
{
    private short type;
    private Int64 roleId;
    public GetOpenHeadCTOS(short types, Int64 roleIds) : base(155)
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
        catch (System.IO.IOException e)
        {
        }
    }

}
