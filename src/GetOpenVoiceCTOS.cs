/*
 * Builds a voice request for a given roleId, writing a short type and then the long roleId at
 * construction.
 */
using System;
using UnityEngine;
public class GetOpenVoiceCTOS : LinkWriteOnlyPacket
{
    private short type;
    private Int64 roleId;
    public GetOpenVoiceCTOS(short types, Int64 roleIds) : base(151)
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
