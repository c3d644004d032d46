/*
 * Builds a request at construction that writes no fields of its own.
 */
using UnityEngine;
public class GetLifeAccordingCTOS : LinkWriteOnlyPacket
{
    public GetLifeAccordingCTOS() : base(129)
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
