/*
 * Builds two outgoing requests that share one body layout: a short platform type (1 in both
 * classes), then the name and the token as length-prefixed UTF strings. FaceBooLoginCTOS uses code
 * 3, the same code as LoginCTOS, and FaceBookRegisterCTOS uses code 1, the same as RegisterCTOS.
 */
using UnityEngine;
using System.IO;

public class FaceBooLoginCTOS : LinkWriteOnlyPacket
{
    private string name;
    private short platformType = 1;
    private string token = "abc";

    public FaceBooLoginCTOS(string name, string token): base(3)
	{
        this.name = name;
        this.token = token;
		toDo();
	}

    public void toDo()
    {
        try
        {
            writeShort(platformType);
            writeUTF(name);
            writeUTF(token);
        }
        catch (IOException e)
        {
        }
        
    }
}

public class FaceBookRegisterCTOS : LinkWriteOnlyPacket
{
    private string name;
    private short platformType = 1;
    private string token = "abc";

    public FaceBookRegisterCTOS(string name, string token)
        : base(1)
    {
        this.name = name;
        this.token = token;
        toDo();
    }

    public void toDo()
    {
        try
        {
            writeShort(platformType);
            writeUTF(name);
            writeUTF(token);
        }
        catch (IOException e)
        {
        }

    }
}
