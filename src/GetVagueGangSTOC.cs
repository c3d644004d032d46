/*
 * Reads an int count and that many Gang_Struct records, then gives the list straight to
 * TeamWnd.SetTeamListNew.
 */
using System.Collections.Generic;

public class GetVagueGangSTOC : LinkReadAndWritePacket
{
	private int gangListSize;
	private List<Gang_Struct> gangList = new List<Gang_Struct> ();
	public GetVagueGangSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		gangListSize = readInt ();
		for (int i = 0; i < gangListSize; ++i) {
			var gang = new Gang_Struct ();
			gang.toRead (this);
			gangList.Add (gang);
		}
		logic ();
	}

	private void logic ()
	{
		Window<TeamWnd>.Instance.SetTeamListNew (gangList);
	}
}
