/*
 * Reads an int count of applicant records and parses each with ApplyRole_Struct.toRead. The whole
 * list then goes to TeamManager.SQList.
 */
using System.Collections.Generic;

public class GetApplyAllRoleSTOC : LinkReadAndWritePacket
{
	private int roleListSize;
	private List<ApplyRole_Struct> roleList = new List<ApplyRole_Struct> ();

	public GetApplyAllRoleSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		// A count of zero or less yields an empty list.
		roleListSize = readInt ();
		for (int i = 0; i < roleListSize; i++) {
			var rolelist = new ApplyRole_Struct ();
			rolelist.toRead (this);
			roleList.Add (rolelist);
		}
		logic ();
	}

	private void logic ()
	{
		Singleton<TeamManager>.Instance.SQList (roleList);
	}
}
