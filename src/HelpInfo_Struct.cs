/// <summary>
/// Holds one help request: its time, the requester's ID and nickname. These are read from the
/// packet as two longs and a UTF string.
/// </summary>
public class HelpInfo_Struct {

	//请求时间
	private long helpTime;
	
	//请求人ID
	private long roleId;
	
	//请求人昵称
	private string roleName;

	public HelpInfo_Struct() {
	}

	public long HelpTime {
		get { return helpTime; }
		set { helpTime = value; }
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public string RoleName {
		get { return roleName; }
		set { roleName = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.helpTime = r.readLong ();
		this.roleId = r.readLong ();
		this.roleName = r.readUTF ();
	}
}
