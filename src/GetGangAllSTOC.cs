/*
 * Reads an int count and that many Gang_Struct records, then calls TeamManager.OpenTeamWnd with
 * false and the list. GetGangSTOC calls the same method with true.
 */
using System.Collections.Generic;

public class GetGangAllSTOC : LinkReadAndWritePacket
{
	private int gangListSize;
	private List<Gang_Struct> gangList = new List<Gang_Struct> ();

	public GetGangAllSTOC (int code, byte[] readData) : base (code, readData)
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
		Singleton<TeamManager>.Instance.OpenTeamWnd (false, gangList);
	}
}
