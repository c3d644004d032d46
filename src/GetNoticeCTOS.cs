/*
 * Notice request under opcode 2001 with no payload, so logic writes nothing.
 */
using UnityEngine;
using System.IO;

public class GetNoticeCTOS : LinkWriteOnlyPacket
{
    public GetNoticeCTOS() : base(2001)
    {
        logic();
    }

    private void logic()
    {
        try
        {

        }
        catch (IOException e)
        {

        }

    }
}
