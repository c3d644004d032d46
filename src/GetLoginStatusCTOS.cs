/*
 * Serializes packet code 167 carrying the role id as a long, followed by the tokey string in UTF
 * form.
 */
using System.IO;

public class GetLoginStatusCTOS : LinkWriteOnlyPacket
{
	
	private long roleId;
	private string tokey;
	
	public GetLoginStatusCTOS(long roleId,string tokey) : base(167)
	{
		this.roleId=roleId;
		this.tokey=tokey;
		logic();
	}
	
	private void logic()
	{
		try		
		{
			writeLong(roleId);
			writeUTF(tokey);
		}catch(IOException ex){}
	}
}
