/// <summary>
/// Holds one stamp placement: image ID, x and y position, horizontal and vertical scale, and
/// rotation angle. toRead and toWrite use the same field order, so a record written by toWrite
/// lines up with toRead's reads.
/// </summary>
public class Print_Struct {

	//印章ID
	private long imageId;
	
	//印章的坐标x
	private float xprint;
	
	//印章的坐标y
	private float yprint;
	
	//横向 缩放
	private float zoom_x;
	
	//纵向 缩放
	private float zoom_y;
	
	//旋转角度
	private float rotationAngle;

	public Print_Struct() {
	}

	public long ImageId {
		get { return imageId; }
		set { imageId = value; }
	}

	public float Xprint {
		get { return xprint; }
		set { xprint = value; }
	}

	public float Yprint {
		get { return yprint; }
		set { yprint = value; }
	}

	public float Zoom_x {
		get { return zoom_x; }
		set { zoom_x = value; }
	}

	public float Zoom_y {
		get { return zoom_y; }
		set { zoom_y = value; }
	}

	public float RotationAngle {
		get { return rotationAngle; }
		set { rotationAngle = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.imageId = r.readLong ();
		this.xprint = r.readFloat ();
		this.yprint = r.readFloat ();
		this.zoom_x = r.readFloat ();
		this.zoom_y = r.readFloat ();
		this.rotationAngle = r.readFloat ();
	}
	
	/// <summary>
	/// Writes the long then the five floats, matching toRead's order; changing either method alone
	/// misaligns the pair.
	/// </summary>
	public void toWrite(LinkWriteOnlyPacket w) {
		w.writeLong (imageId);
		w.writeFloat (xprint);
		w.writeFloat (yprint);
		w.writeFloat (zoom_x);
		w.writeFloat (zoom_y);
		w.writeFloat (rotationAngle);
	}
}
