/*
 * Builds an autograph update request whose only field, the UTF string autograph, is written at
 * construction.
 */
using UnityEngine;
public class UpdateAutographCTOS : LinkWriteOnlyPacket
{
    private string autograph;
    public UpdateAutographCTOS(string autograph) : base(127)
    {
        this.autograph = autograph;
        logic();
    }

    private void logic()
    {
        try
        {
            writeUTF(autograph);
        }
        catch (System.IO.IOException e)
        {
        }
    }

}
