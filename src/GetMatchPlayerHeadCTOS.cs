/*
 * Request under opcode 149 naming one player by role id; the constructor writes the long id.
 */
using System.IO;
using UnityEngine;

public class GetMatchPlayerHeadCTOS : LinkWriteOnlyPacket
{

    private long roleId;

    public GetMatchPlayerHeadCTOS(long roleIds) : base(149)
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
        catch (IOException e)
        {

        }

    }

}
