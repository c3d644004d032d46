/*
 * Reads a byte-sized count of HelpInfo_Struct records, then the current page number. Both go to
 * TeamWnd only if that window exists.
 */
using System.Collections.Generic;

public class GetHelpInfoSTOC : LinkReadAndWritePacket
{
	private sbyte hlepInfoListSize;

	private sbyte NowPage;

	private List<HelpInfo_Struct> hlepInfoList = new List<HelpInfo_Struct> ();

	public GetHelpInfoSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		hlepInfoListSize = readByte ();
		for (int i = 0; i < hlepInfoListSize; i++) {
			var _res = new HelpInfo_Struct ();
			_res.toRead (this);
			hlepInfoList.Add (_res);
		}
		// The page byte follows the records on the wire.
		NowPage = readByte ();
		logic ();
	}

	private void logic ()
	{
		if (Window<TeamWnd>.Exist) {
			Window<TeamWnd>.Instance.SetHelpData (hlepInfoList, NowPage);
		}
	}
}
