/*
 * Reads one boolean reply to an image delete and stores it in Player.Isdel_picture.
 */
using UnityEngine;
public class delLifeAccordingSTOC : LinkReadAndWritePacket
{
    private bool back;

    public delLifeAccordingSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        back = readBoolean();
        logic();
    }

    private void logic()
    {
        Player.Isdel_picture = back;
    }
}
