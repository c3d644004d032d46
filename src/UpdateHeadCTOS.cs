/*
 * Builds a head image upload that writes the given bytes at construction. An IOException from the
 * write is rethrown with its stack trace, so it escapes the constructor.
 */
using System.IO;
using UnityEngine;
public class UpdateHeadCTOS : LinkWriteOnlyPacket
{
    private byte[] headArray;
    public UpdateHeadCTOS(byte[] headArray) : base(123)
    {
        this.headArray = headArray;
        toDo();
    }

    private void toDo()
    {
        try
        {
            writeBytes(headArray);

        }
        catch (IOException e)
        {
            throw;
        }
    }
}
