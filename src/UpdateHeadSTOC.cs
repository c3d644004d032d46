/*
 * Reads one boolean reply to a head upload and stores it in Player.Isback_head.
 */
using UnityEngine;

public class UpdateHeadSTOC : LinkReadAndWritePacket
{
    private bool back;

    public UpdateHeadSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        back = readBoolean();
        logic();
    }

    private void logic()
    {
    
        Player.Isback_head = back;
    }
}
