/*
 * Outgoing packet with code 1113; the constructor hands the code to the base packet and then calls
 * logic.
 */
using System.IO;
public class FirstRechargeCTOS : LinkWriteOnlyPacket
{
    public FirstRechargeCTOS()
        : base(1113)
    {
        this.logic();
    }

    private void logic()
    {
        try
        {
            
        }

        catch (IOException e)
        {

        }
      

    }
}
