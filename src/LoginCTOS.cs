/*
 * Builds login request 3 with the platform type as a short, then name and password as UTF strings,
 * and records the platform type in Global.PlatformType.
 */
using UnityEngine;
using System.IO;

public class LoginCTOS : LinkWriteOnlyPacket
{
    private short platformType;
    private string name;
    private string password;

    public LoginCTOS(string name, string password, short platformType)
		: base(3)
	{
        this.platformType = platformType;
        this.name = name;
        this.password = password;
		// The sbyte cast keeps only the low 8 bits of the platform type.
		Global.PlatformType = (sbyte)platformType;
		toDo();
	}

    public void toDo()
    {
        try
        {
            writeShort(platformType);
            writeUTF(name);
            writeUTF(password);
        }
        catch (IOException e)
        {
        }
        
    }
}
