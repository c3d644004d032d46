/*
 * Request 1353 whose payload is one int page number, written during construction; IOExceptions are
 * swallowed.
 */
using System.IO;

public class GetUploadChallengeCTOS : LinkWriteOnlyPacket
{
    private int page;
    public GetUploadChallengeCTOS(int pages)
        : base(1353)
    {
        page = pages;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(page);
        }
        catch (IOException e)
        {
        }
    }
}
