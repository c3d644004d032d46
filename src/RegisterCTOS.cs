/*
 * Builds register request 1: a short platform type, then name and password as UTF strings.
 */
using UnityEngine;
using System.IO;

public class RegisterCTOS : LinkWriteOnlyPacket
{
    private short platformType;
    private string name;
    private string password;

    public RegisterCTOS(string name, string password)
		: base(1)
    {
        this.name = name;
        this.password = password;

        toDo();
    }

    public void toDo()
    {
        try
        {
            // platformType is never assigned, so 0 is written.
            writeShort(platformType);
            writeUTF(name);
            writeUTF(password);
        }
        catch (IOException)
        {
        }
    }
}
