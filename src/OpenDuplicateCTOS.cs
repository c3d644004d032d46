using UnityEngine;
/// <summary>
/// 进入副本
/// </summary>
public class OpenDuplicateCTOS : LinkWriteOnlyPacket
{
	/// <summary>
	/// 战斗类型
	/// </summary>
	private sbyte fightType;
	/// <summary>
	/// 副本id tempid
	/// </summary>
	private int dupTempId;
	
	/// <summary>
	/// Protocol 403: fight type byte then dungeon template id as an int.
	/// </summary>
	public OpenDuplicateCTOS(sbyte fightType, int dupTempId) : base(403)
	{
		this.fightType=fightType;
		this.dupTempId=dupTempId;
		logic();
	}
	private void logic()
	{
		try{
			writeByte(fightType);
			writeInt(dupTempId);
		}
		catch(System.IO.IOException){}
	}
}
