/*
 * Holds one flower-giving record read from a packet: the giver's ID, name, flower count, remaining
 * time, the giver's sex, a type code and its display name. toRead fills the fields in wire order,
 * with the two strings split by the numeric fields. The order must match the sender's layout, or
 * every later value is misread.
 */
using UnityEngine;

public class Flowers_Struct {

	//送花人ID
	private long flowersRoleId;

	//送花人姓名
	private string flowersName;

	//荷花数量
	private int flowersNum;
	
	//剩余时间
	private int time;
	
	//送花人性别
	private sbyte flowersSex;
	
	//类型（0：玩家信息 1：图集 2：寄语 3：评论）
	private sbyte type;
	
	//类型名称
	private string typeName;


	public Flowers_Struct() {
	}

	public long FlowersRoleId {
		get { return flowersRoleId; }
		set { flowersRoleId = value; }
	}

	public string FlowersName {
		get { return flowersName; }
		set { flowersName = value; }
	}

	public int FlowersNum {
		get { return flowersNum; }
		set { flowersNum = value; }
	}

	public int Time {
		get { return time; }
		set { time = value; }
	}

	/// <summary>
	/// The property is spelled FowersSex while the field is flowersSex; callers must use this
	/// spelling.
	/// </summary>
	public sbyte FowersSex {
		get { return flowersSex; }
		set { flowersSex = value; }
	}

	public sbyte Type {
		get { return type; }
		set { type = value; }
	}

	public string TypeName {
		get { return typeName; }
		set { typeName = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.flowersRoleId = r.readLong ();
		this.flowersName = r.readUTF();
		this.flowersNum = r.readInt ();
		this.time = r.readInt ();
		this.flowersSex = r.readByte ();
		// Assigns through the Type property, whose setter only stores the value, so the effect is
		// the same as setting the field.
		this.Type = r.readByte ();
		this.typeName = r.readUTF();
	}

}
