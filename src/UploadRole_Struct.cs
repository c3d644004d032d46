/*
 * Holds a player's upload details and fills them from a packet reader. Its wire layout is that of
 * UploadCheallenge_Struct with one extra int, level, at the end.
 */
using System.Collections.Generic;

//我的上传详情 图片集
public class UploadRole_Struct
{
	private long roleId;
	private string name;
	private sbyte sex;
	private int fabulousCount;
	private int dekaronCount;
	private string uploadName;
	private int uploadIdArraySize;
	private int giveFlowerNum;
	private int uploadType;
	private int level;
	private List<UploadFlower_Struct> integer_List = new List<UploadFlower_Struct> ();

	public UploadRole_Struct ()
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

	public sbyte Sex {
		get { return sex; }
		set { sex = value; }
	}

	public int FabulousCount {
		get { return fabulousCount; }
		set { fabulousCount = value; }
	}

	public int DekaronCount {
		get { return dekaronCount; }
		set { dekaronCount = value; }
	}

	public string UploadName {
		get { return uploadName; }
		set { uploadName = value; }
	}

	/// <summary>
	/// Setting this count doesn't resize Integer_List; toRead uses it only as the loop bound.
	/// </summary>
	public int UploadIdArraySize {
		get { return uploadIdArraySize; }
		set { uploadIdArraySize = value; }
	}

	public List<UploadFlower_Struct> Integer_List {
		get { return integer_List; }
		set { integer_List = value; }
	}

	public int GiveFlowerNum {
		get { return giveFlowerNum; }
		set { giveFlowerNum = value; }
	}

	public int UploadType {
		get { return uploadType; }
		set { uploadType = value; }
	}

	public int Level {
		get { return level; }
		set { level = value; }
	}

	/// <summary>
	/// Reads a long id, a UTF name, a sex byte, two ints and a UTF upload name. Then comes an int
	/// count of flower records of three ints each, followed by giveFlowerNum, uploadType and level.
	/// A count of zero or less reads no records.
	/// </summary>
	public void toRead (LinkReadAndWritePacket r)
	{
		roleId = r.readLong ();
		name = r.readUTF ();
		sex = r.readByte ();
		fabulousCount = r.readInt ();
		dekaronCount = r.readInt ();
		uploadName = r.readUTF ();
		uploadIdArraySize = r.readInt ();
		for (int i = 0; i < uploadIdArraySize; i++) {
			UploadFlower_Struct _res = new UploadFlower_Struct ();
			_res.toRead (r);
			// Records are appended, so reading twice into the same object keeps the old entries.
			integer_List.Add (_res);
		}
		giveFlowerNum = r.readInt ();
		uploadType = r.readInt ();
		level = r.readInt ();
	}
}
