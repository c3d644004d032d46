/*
 * Builds a voice upload that writes the given bytes at construction. An IOException from the write
 * is rethrown and escapes the constructor.
 */
using System.IO;
using UnityEngine;
public class UpdateVoiceCTOS : LinkWriteOnlyPacket
{
    private byte[] voiceArray;
    public UpdateVoiceCTOS(byte[] voiceArray) : base(119)
    {
        this.voiceArray = voiceArray;
        toDo();
    }

    private void toDo()
    {
        try
        {
            writeBytes(voiceArray);

        }
        catch (IOException e)
        {
            throw;
        }
    }
}
