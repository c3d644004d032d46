/// <summary>
/// Builds a forum delete request, writing an sbyte type and then an int keyId as soon as it is
/// constructed.
/// </summary>
public class DeleteForumDataCTOS : LinkWriteOnlyPacket
{
    private sbyte type;
    private int keyId;
    public DeleteForumDataCTOS(sbyte types, int keyIds) : base(143)
    {
        type = types;
        keyId = keyIds;

        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(type);
            writeInt(keyId);
        }
        catch (System.IO.IOException e)
        {
        }
    }

}
