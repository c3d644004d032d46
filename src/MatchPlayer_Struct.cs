using UnityEngine;

public class MatchPlayer_Struct {

	//用户ID
	private long roleId;
	
	//用户名称
	private string name;
	
	//用户匹配数量
	private int matchCount;

	//头像ID
	private int headerId;
	
	//匹配玩家的进度 0显示 ready;1 显示continue 2显示execution;3显示 cancel
	private sbyte progress;

	public MatchPlayer_Struct() {
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public int MatchCount {
		get { return matchCount; }
		set { matchCount = value; }
	}

	public int HeaderId {
		get { return headerId; }
		set { headerId = value; }
	}

	public sbyte Progress {
		get { return progress; }
		set { progress = value; }
	}

	/// <summary>
	/// Progress is not on the wire; it is set locally with setProgress.
	/// </summary>
	public void toRead(LinkReadAndWritePacket r) {
		this.roleId = r.readLong ();
		this.name = r.readUTF ();
		this.matchCount = r.readInt ();
		this.headerId = r.readInt ();
	}

	/// <summary>
	/// Sets the progress.
	/// </summary>
	/// <param name="progress">0准备  1表示continue 2表示execution 3 表示 cancel.</param>
	public void setProgress(sbyte progress) {
		this.progress = progress;
	}


}
