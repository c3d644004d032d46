/*
 * Reads one boolean reply to an image upload and stores it in Player.Ispicturelife.
 */
using UnityEngine;
public class addLifeAccordingSTOC : LinkReadAndWritePacket
{
    private bool back;

    public addLifeAccordingSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        back = readBoolean();
        logic();
    }

    private void logic()
    {
        Player.Ispicturelife = back;
    }
}
