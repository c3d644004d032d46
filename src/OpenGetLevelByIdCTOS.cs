/*
 * Serializes packet code 163 carrying one role id as a long.
 */
using System.IO;

public class OpenGetLevelByIdCTOS : LinkWriteOnlyPacket
{
	long roleId;
	
	public OpenGetLevelByIdCTOS (long roleIds):base(163)
	{
		roleId = roleIds;
		logic();
	}
	private void logic()
	{
		try		
		{
			writeLong(roleId);
		}catch(IOException ex){}
	}
}
