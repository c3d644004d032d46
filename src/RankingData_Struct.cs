/*
 * Holds one ranking row: role ID, name, rank, win count and header id. They are read by
 * readRankData rather than a method named toRead.
 */
using UnityEngine;

public class RankingData_Struct 
{
	//当前玩家ID
	private long roleId;
	
	//玩家名称
	private string name;
	
	//排序名次
	private int rankNum;
	
	//角色胜场
	private int role_victoryCount;

	//头部图片
	private sbyte headerId;

	public long RoleId 
	{
		get { return roleId; }
		set { roleId = value; }
	}

	public string Name 
	{
		get { return name; }
		set { name = value; }
	}

	public int RankNum 
	{
		get { return rankNum; }
		set { rankNum = value; }
	}

	public int Role_victoryCount 
	{
		get { return role_victoryCount; }
		set { role_victoryCount = value; }
	}

	public sbyte HeaderId 
	{
		get { return headerId; }
		set { headerId = value; }
	}

	/// <summary>
	/// Reads a long, a string, two ints and a single byte; headerId takes only one byte on the
	/// wire.
	/// </summary>
	public void readRankData(LinkReadAndWritePacket r)
	{
		this.roleId = r.readLong ();
		this.name = r.readUTF ();
		this.rankNum = r.readInt ();
		this.role_victoryCount = r.readInt ();
		this.headerId = r.readByte ();
	}
}
