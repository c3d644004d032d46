/// <summary>
/// Holds one recommended friend: nickname, ID, header int and a raw header byte block. The block's
/// byte count is read just before the block itself.
/// </summary>
public class RecommendFriend_Struct {

	//推荐好友昵称
	private string friendName;
	
	//推荐好友ID
	private long friendId;
	
	//推荐好友头部信息
	private int header;
	
	//推荐好友头部信息数量
	private int headerSize;
	
	//推荐好友头部信息内容
	private byte[] headerArray;

	public RecommendFriend_Struct() {
	}

	public string FriendName {
		get { return friendName; }
		set { friendName = value; }
	}

	public long FriendId {
		get { return friendId; }
		set { friendId = value; }
	}

	public int Header {
		get { return header; }
		set { header = value; }
	}

	public int HeaderSize {
		get { return headerSize; }
		set { headerSize = value; }
	}

	public byte[] HeaderArray {
		get { return headerArray; }
		set { headerArray = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.friendName = r.readUTF ();
		this.friendId = r.readLong ();
		this.header = r.readInt ();
		// Length prefix first, then getByteData takes exactly that many bytes, e.g. 512 takes the
		// next 512.
		this.headerSize = r.readInt ();
		this.headerArray = r.getByteData (headerSize);
	}

}
