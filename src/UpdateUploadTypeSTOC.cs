/*
 * Reads a boolean and then an sbyte. isuploadtype on Player's self card manager ends up equal to
 * the boolean.
 */
using UnityEngine;
public class UpdateUploadTypeSTOC : LinkReadAndWritePacket
{
    private bool back;
    private sbyte type;

    public UpdateUploadTypeSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        back = readBoolean();
        type = readByte();
        logic();
    }

    private void logic()
    {
        Player.getPlayerSelfCardManager().isuploadtype = false;
        Player.getPlayerSelfCardManager().isuploadtype = back;

    }
}
