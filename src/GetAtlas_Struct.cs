/*
 * Holds one atlas entry: atlas ID, owner ID and nickname, atlas name, flowers given and a one-byte
 * count. toRead fills them in that wire order.
 */
using UnityEngine;

public class GetAtlas_Struct {

	//图集ID
	private long atlasId;
	
	//用户ID
	private long holderId;
	
	//用户昵称
	private string holderName;
	
	//图集名称
	private string atlasName;
	
	//送出的荷花数
	private int flowerNum;
	
	//最后三张图集
	private sbyte atlasNum;

	public GetAtlas_Struct() {
	}

	public long AtlasId {
		get { return atlasId; }
		set { atlasId = value; }
	}

	public long HolderId {
		get { return holderId; }
		set { holderId = value; }
	}

	public string HolderName {
		get { return holderName; }
		set { holderName = value; }
	}

	public string AtlasName {
		get { return atlasName; }
		set { atlasName = value; }
	}

	public int FlowerNum {
		get { return flowerNum; }
		set { flowerNum = value; }
	}

	public sbyte AtlasNum {
		get { return atlasNum; }
		set { atlasNum = value; }
	}

	/// <summary>
	/// The two longs, then the two strings, then the int and the byte; changing this order misreads
	/// everything after the change.
	/// </summary>
	public void toRead(LinkReadAndWritePacket r) {
		this.atlasId = r.readLong ();
		this.holderId = r.readLong ();
		this.holderName = r.readUTF ();
		this.atlasName = r.readUTF ();
		this.flowerNum = r.readInt ();
		this.atlasNum = r.readByte ();
	}

}
