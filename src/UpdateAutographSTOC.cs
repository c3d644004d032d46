/*
 * Reads one boolean reply to an autograph update and stores it in Player.Isback.
 */
using UnityEngine;
public class UpdateAutographSTOC : LinkReadAndWritePacket
{
    private bool back;

    public UpdateAutographSTOC(int code, byte[] readData) : base(code, readData){ }

    public override void process()
    {
        back = readBoolean();
        logic();
    }

    private void logic()
    {
        Player.Isback = back;
    }
}
