/*
 * Reads one boolean reply to a voice upload and stores it in Player.Is_back_audoio.
 */
using UnityEngine;
public class UpdateVoiceSTOC : LinkReadAndWritePacket
{
    private bool back;

    public UpdateVoiceSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        back = readBoolean();
        logic();
    }

    private void logic()
    {
        Player.Is_back_audoio = back;
    }
}
