/*
 * Request 1341 whose only payload is the label string, written with writeUTF when constructed;
 * IOExceptions are swallowed.
 */
using System.IO;

public class GetUploadLabelCTOS : LinkWriteOnlyPacket
{
    private string uploadLabel;
    public GetUploadLabelCTOS(string uploadLabels)
        : base(1341)
    {
        uploadLabel = uploadLabels;
        logic();
    }

    private void logic()
    {
        try
        {
            writeUTF(uploadLabel);
        }
        catch (IOException e)
        {
        }
    }
}
