/// <summary>
/// Holds one ranking row that toRead fills from a packet reader in fixed order: a long role id, a
/// UTF name, an int rank, a float victory value, then a signed-byte header id. The properties just
/// expose those fields.
/// </summary>
public class UploadRankingData_Struct
{
	private long roleId;
	private string name;
	private int rankNum;
	private float role_victoryCount;
	private sbyte headerId;

	public UploadRankingData_Struct ()
	{
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public int RankNum {
		get { return rankNum; }
		set { rankNum = value; }
	}

	public float Role_victoryCount {
		get { return role_victoryCount; }
		set { role_victoryCount = value; }
	}

	public sbyte HeaderId {
		get { return headerId; }
		set { headerId = value; }
	}

	public void toRead (LinkReadAndWritePacket r)
	{
		roleId = r.readLong ();
		name = r.readUTF ();
		rankNum = r.readInt ();
		role_victoryCount = r.readFloat ();
		headerId = r.readByte ();
	}

}
