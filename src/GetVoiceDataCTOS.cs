/*
 * Builds a voice fetch request at construction; it writes no fields of its own.
 */
using UnityEngine;
public class GetVoiceDataCTOS : LinkWriteOnlyPacket
{
    public GetVoiceDataCTOS() : base(117)
    {
        logic();
    }

    private void logic()
    {
        try
        {

        }
        catch (System.IO.IOException e)
        {
        }
    }

}
