/*
 * Builds an autograph fetch request at construction; it writes no fields of its own.
 */
using UnityEngine;
public class GetAutographDataCTOS : LinkWriteOnlyPacket
{
    public GetAutographDataCTOS() : base(125)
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
