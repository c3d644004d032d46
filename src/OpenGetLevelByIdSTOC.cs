/*
 * Reads a role id long and then an experience int, and passes the pair to
 * GradeManager.addExp2Roleid.
 */
using Assets.Script.Common;

public class OpenGetLevelByIdSTOC : LinkReadAndWritePacket
{
	long roleId;
	int exp;
	
	public OpenGetLevelByIdSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		roleId = readLong();
		exp = readInt();
		logic();
	}
	
	private void logic ()
	{
		AbsBehaviour<GradeManager>.Instance.addExp2Roleid(roleId,exp);
	}
	
}
