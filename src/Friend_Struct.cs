/*
 * Holds one friend record: owner and friend IDs, the friend's nickname, header id, group, online
 * flag and a raw header byte block. toRead reads the fixed fields first, then a length and exactly
 * that many bytes. The array therefore matches the size read just before it.
 */
using UnityEngine;

public class Friend_Struct {

	//当前玩家ID
	private long roleId;
	
	//好友ID
	private long friendId;
	
	//好友昵称
	private string friendName;
	
	//好友头部信息
	private int friendHeader;
	
	//好友分区
	private sbyte groupId;
	
	//是否在线
	private sbyte isOnline;

	/// <summary>
	/// Byte length of headerArray as sent, read immediately before the bytes themselves.
	/// </summary>
	private int headerArraySize;

	private byte[] headerArray;

	public Friend_Struct() {
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public long FriendId {
		get { return friendId; }
		set { friendId = value; }
	}

	public string FriendName {
		get { return friendName; }
		set { friendName = value; }
	}

	public int FriendHeader {
		get { return friendHeader; }
		set { friendHeader = value; }
	}

	public sbyte GroupId {
		get { return groupId; }
		set { groupId = value; }
	}

	public sbyte IsOnline {
		get { return isOnline; }
		set { isOnline = value; }
	}

	public int HeaderArraySize {
		get { return headerArraySize; }
		set { headerArraySize = value; }
	}

	public byte[] HeaderArray {
		get { return headerArray; }
		set { headerArray = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.roleId = r.readLong ();
		this.friendId = r.readLong ();
		this.friendName = r.readUTF ();
		this.friendHeader = r.readInt ();
		this.groupId = r.readByte ();
		this.isOnline = r.readByte ();
		// Length-prefixed block: the int read here tells getByteData how many bytes to take next,
		// e.g. 4096 means the following 4096 bytes.
		this.headerArraySize = r.readInt ();
		this.headerArray = r.getByteData (headerArraySize);
	}

}
