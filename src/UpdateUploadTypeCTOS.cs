/*
 * Builds an upload type update: an sbyte type, an int uploadType and a UTF uploadLabel, written in
 * that order at construction.
 */
using UnityEngine;
public class UpdateUploadTypeCTOS : LinkWriteOnlyPacket
{
    private sbyte type;
    private int uploadType;
    private string uploadLabel;
    public UpdateUploadTypeCTOS(sbyte type, int uploadType, string uploadLabel) : base(1317)
    {
        this.type = type;
        this.uploadType = uploadType;
        this.uploadLabel = uploadLabel;
        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(type);
            writeInt(uploadType);
            writeUTF(uploadLabel);

        }
        catch (System.IO.IOException e)
        {
        }
    }
}
