/*
 * Request under opcode 909 carrying one long role id, which is written to the packet as soon as
 * the constructor runs.
 */
using System.IO;
using UnityEngine;

public class DeleteEmailCTOS : LinkWriteOnlyPacket
{

    private long acceptRoleId;

    public DeleteEmailCTOS(long acceptRoleIds) : base(909)
    {
        acceptRoleId = acceptRoleIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeLong(acceptRoleId);

        }
        catch (IOException e)
        {

        }

    }
}
