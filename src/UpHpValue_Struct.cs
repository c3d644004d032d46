/// <summary>
/// Holds one contestant's hp update, read as a long role ID followed by an int hp value.
/// </summary>
public class UpHpValue_Struct {

	//选手ID
	private long roleId;
	
	//选手体力
	private int hpValue;

	public UpHpValue_Struct() {
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public int HpValue {
		get { return hpValue; }
		set { hpValue = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.roleId = r.readLong ();
		this.hpValue = r.readInt ();
	}
}
