/*
 * Reads one gang header, then an int count of member records. It moves the local player's record
 * to the front and opens the team window with the header and the list.
 */
using System.Collections.Generic;

public class GetGangSTOC : LinkReadAndWritePacket
{
	private int gangRoleListSize;

	private GameGang_Struct gameGang = new GameGang_Struct();

	private List<GangRole_Struct> gangRoleList = new List<GangRole_Struct>();

	public GetGangSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		gameGang.toRead (this);
		gangRoleListSize = readInt ();
		for (int i=0; i<gangRoleListSize; i++) {
			var _res = new GangRole_Struct ();
			_res.toRead (this);
			gangRoleList.Add (_res);
		}
		logic ();
	}

	private void logic ()
	{ 
		// Swaps the first entry whose roleId equals Player.RoleID into index 0. For example, [A,
		// B, Me, C] becomes [Me, B, A, C]; if no entry matches, the order is unchanged.
		for (var i = 0; i < gangRoleList.Count; i++) {
			if (gangRoleList [i].roleId == Player.RoleID) {
				var temp = gangRoleList [0];
				gangRoleList [0] = gangRoleList [i];
				gangRoleList [i] = temp;
				break;
			}
		}
		Singleton<TeamManager>.Instance.OpenTeamWnd (true, gameGang, gangRoleList);
	}
}
