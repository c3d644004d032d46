/*
 * Builds request 109 asking the server to check a role name, written as one length-prefixed UTF
 * string.
 */
using System.IO;

public class CheckNameCTOS : LinkWriteOnlyPacket
{
	private string roleName;

	public CheckNameCTOS(string roleName)
		:base(109)
	{
		this.roleName = roleName;
		toDo();
	}

	public void toDo()
	{
		try
		{
			writeUTF(roleName);
		}
		catch (IOException)
		{
		}
	}
}
