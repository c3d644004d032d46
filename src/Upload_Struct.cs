/// <summary>
/// Holds one upload's id and two counters. toRead fills them from three consecutive ints in the
/// order id, fabolousCount, dekaroCount.
/// </summary>
public class Upload_Struct
{
	private int uploadId;
	private int fabolousCount;
	private int dekaroCount;

	public Upload_Struct ()
	{
	}

	public int UploadId {
		get { return uploadId; }
		set { uploadId = value; }
	}

	public int FabolousCount {
		get { return fabolousCount; }
		set { fabolousCount = value; }
	}

	public int DekaroCount {
		get { return dekaroCount; }
		set { dekaroCount = value; }
	}

	public void toRead (LinkReadAndWritePacket r)
	{
		uploadId = r.readInt ();
		fabolousCount = r.readInt ();
		dekaroCount = r.readInt ();
	}

}
