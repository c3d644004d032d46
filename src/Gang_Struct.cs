/*
 * Holds a gang list entry: ID, gang name, a role name and the current and maximum member counts.
 * These are read from the packet in that order.
 */
using UnityEngine;

public class Gang_Struct {

	private long gangId;	
	
	private string gangName;
	
	private string roleName;
	
	private int maxMemberCount;
	
	private int memberCount;

	public Gang_Struct() {
	}

	public long GangId {
		get { return gangId; }
		set { gangId = value; }
	}

	public string GangName {
		get { return gangName; }
		set { gangName = value; }
	}

	public string RoleName {
		get { return roleName; }
		set { roleName = value; }
	}

	public int MaxMemberCount {
		get { return maxMemberCount; }
		set { maxMemberCount = value; }
	}

	public int MemberCount {
		get { return memberCount; }
		set { memberCount = value; }
	}

	/// <summary>
	/// Both strings come before the two ints; the maximum count is read before the current count.
	/// </summary>
	public void toRead(LinkReadAndWritePacket r) {
		this.gangId = r.readLong ();
		this.gangName = r.readUTF ();
		this.roleName = r.readUTF ();
		this.maxMemberCount = r.readInt ();
		this.memberCount = r.readInt ();
	}
}
