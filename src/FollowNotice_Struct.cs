/*
 * Holds one follow notice: the other role's ID, a notice type code, the current time, a nickname
 * and sex. toRead fills them from the packet in that order.
 */
using UnityEngine;

public class FollowNotice_Struct {

	//关注人ID
	private long roleId;
	
	
	//信息类型（4：有人关注类型  5：取消关注类型  6：移出关注类型）
	private sbyte type;
	
	//当前时间
	private int nowTime;
	
	//昵称
	private string roleName;

	//性别
	private sbyte sex;


	public FollowNotice_Struct() {
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public sbyte Type {
		get { return type; }
		set { type = value; }
	}

	public int NowTime {
		get { return nowTime; }
		set { nowTime = value; }
	}

	public string RoleName {
		get { return roleName; }
		set { roleName = value; }
	}

	public sbyte Sex {
		get { return sex; }
		set { sex = value; }
	}

	/// <summary>
	/// The single-byte type is read before the int time and the string name; swapping any two reads
	/// misaligns the rest of the record.
	/// </summary>
	public void toRead(LinkReadAndWritePacket r) {
		this.roleId = r.readLong ();
		this.type = r.readByte ();
		this.nowTime = r.readInt ();
		this.roleName = r.readUTF ();
		this.sex = r.readByte ();
	}

}
