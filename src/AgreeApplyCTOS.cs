/*
 * Builds request 2207, which accepts an applicant by sending a role id, a name, a level and a gang
 * id.
 */
using System.IO;

public class AgreeApplyCTOS : LinkWriteOnlyPacket
{
	private long roleId;
	private string name;
	private sbyte level;
	private long gangId;

	public AgreeApplyCTOS (long roleId, string name, sbyte level, long gangId) : base (2207)
	{
		this.roleId = roleId;
		this.name = name;
		this.level = level;
		this.gangId = gangId;
		logic ();
	}

	private void logic ()
	{
		// The wire order is long, UTF, signed byte, long, and the receiving side must read it the
		// same way.
		try {
			writeLong (roleId);
			writeUTF (name);
			writeByte (level);
			writeLong (gangId);
		} catch (IOException ex) {
		}
	}
}
