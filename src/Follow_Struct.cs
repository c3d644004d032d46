/*
 * Holds one followed-player record: the owner's role ID, the followed player's ID, name, header
 * id, group, online flag and sex. toRead fills these from the packet. When the record belongs to
 * the local player and its group is 2 or 3, toRead then passes the followed ID to U.setFollow.
 */
using UnityEngine;

public class Follow_Struct {

	//当前玩家ID
	private long roleId;
	
	//已关注玩家ID
	private long followId;
	
	//已关注好友姓名
	private string followName;
	
	//已关注好友头部id
	private int followHeader;
	
	//已关注玩家分组
	private sbyte groupId;
	
	//已关注玩家是否在线
	private sbyte isOnline;
	
	//已关注好友性别
	private sbyte sex;


	public Follow_Struct() {
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public long FollowId {
		get { return followId; }
		set { followId = value; }
	}

	public string FollowName {
		get { return followName; }
		set { followName = value; }
	}

	public int FollowHeader {
		get { return followHeader; }
		set { followHeader = value; }
	}

	public sbyte GroupId {
		get { return groupId; }
		set { groupId = value; }
	}

	public sbyte IsOnline {
		get { return isOnline; }
		set { isOnline = value; }
	}

	public sbyte Sex {
		get { return sex; }
		set { sex = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.roleId = r.readLong ();
		this.followId = r.readLong ();
		this.followName = r.readUTF ();
		this.followHeader = r.readInt ();
		this.groupId = r.readByte ();
		this.isOnline = r.readByte ();
		this.sex = r.readByte ();

		// Runs only after all seven reads, so groupId and followId already hold this record's
		// values. For example, roleId equal to Player.RoleID with groupId 3 calls
		// U.setFollow(followId), while groupId 1, or any other roleId, only stores the fields.
		if (roleId == Player.RoleID) {//判断是不是自己关注的人 分组2 是关注   分组3是移出关注
			if(groupId == 2 || groupId == 3){
				U.setFollow(followId);
			}
		}

	}
}
