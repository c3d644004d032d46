/*
 * Reads an int count and that many GangHelp_Struct records, then passes the list to
 * TeamManager.TeamHelp.
 */
using System.Collections.Generic;

public class GetGangHelpAllSTOC : LinkReadAndWritePacket
{
	private int helpListSize;

	private List<GangHelp_Struct> helplist_List = new List<GangHelp_Struct> ();

	public GetGangHelpAllSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		// Each toRead consumes its own fields from the shared reader, so the records follow one
		// another back to back.
		helpListSize = readInt ();
		for (int i=0; i<helpListSize; i++) {
			var _res = new GangHelp_Struct ();
			_res.toRead (this);
			helplist_List.Add (_res);
		}
		logic ();
	}

	private void logic ()
	{
		Singleton<TeamManager>.Instance.TeamHelp (helplist_List);
	}
}
