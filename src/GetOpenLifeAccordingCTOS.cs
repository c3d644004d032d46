/*
 * Builds a request for a given roleId, writing a short type and then the long roleId as soon as it
 * is constructed.
 */
using System;
using UnityEngine;
public class GetOpenLifeAccordingCTOS : LinkWriteOnlyPacket
{
    private short type;
    private Int64 roleId;
    public GetOpenLifeAccordingCTOS(short types, Int64 roleIds) : base(153)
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
