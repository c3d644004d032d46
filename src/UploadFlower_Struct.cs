//领鲜花记录
public class UploadFlower_Struct
{
	private int uploadId;
	private int flowerNum;
	private int updateTime;

	public UploadFlower_Struct ()
	{
	}

	public int UploadId {
		get { return uploadId; }
		set { uploadId = value; }
	}

	public int FlowerNum {
		get { return flowerNum; }
		set { flowerNum = value; }
	}

	public int UpdateTime {
		get { return updateTime; }
		set { updateTime = value; }
	}

	/// <summary>
	/// Reads three ints in order: upload id, flower count, update time. UploadCheallenge_Struct and
	/// UploadRole_Struct call this once for each list entry.
	/// </summary>
	public void toRead (LinkReadAndWritePacket r)
	{
		uploadId = r.readInt ();
		flowerNum = r.readInt ();
		updateTime = r.readInt ();
	}

	/// <summary>
	/// Produces debug text with all three fields, for example
	/// "==UploadFlower_Struct==uploadId==4==flowerNum==10==updateTime==0".
	/// </summary>
	public override string ToString ()
	{
		return "==UploadFlower_Struct==uploadId==" + uploadId + "==flowerNum==" + flowerNum + "==updateTime==" + updateTime;
	}

}
