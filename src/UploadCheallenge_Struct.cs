/*
 * Holds one ranking-challenge entry. toRead fills each field from a packet reader in a fixed order
 * that must match what the sender writes.
 */
using System.Collections.Generic;

//排行榜挑战data
public class UploadCheallenge_Struct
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
	private List<UploadFlower_Struct> integer_List = new List<UploadFlower_Struct> ();

	public UploadCheallenge_Struct ()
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

	/// <summary>
	/// Reads a long id, a UTF name, a sex byte, two ints and a UTF upload name. Next comes an int
	/// count followed by that many flower records of three ints each, then two more ints. For
	/// example, a count of 2 consumes six ints in the loop.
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
			// Records are appended, so a second toRead on the same object keeps the earlier
			// entries.
			integer_List.Add (_res);
		}
		giveFlowerNum = r.readInt ();
		uploadType = r.readInt ();
	}
}
