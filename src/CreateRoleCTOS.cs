/*
 * Builds request 103 to create a role: the name as a length-prefixed UTF string, then sex and id
 * as single bytes, after the code and key header.
 */
using System.IO;

public class CreateRoleCTOS : LinkWriteOnlyPacket
{
	
	private string roleName;
	private byte sex;
	private byte id;
	public CreateRoleCTOS (string roleName, byte sex, byte id, byte[] icon)
		:base(103)
	{
		this.roleName = roleName;
		this.sex = sex;
		this.id = id;
		toDo ();
	}

	public void toDo ()
	{
		try {
            writeUTF(roleName);
            writeByte(sex);
            writeByte(id);
        } catch (IOException e) {
		
		}
	}
}
