/// <summary>
/// Holds one click position as two floats, read x then y. LadderHigh_Struct builds these from
/// packets and from addPorint.
/// </summary>
public class LadderHigh_Porint_Struct {

	//鼠标点击的x坐标
	private float xPorint;
	
	//鼠标点击的y坐标
	private float yPorint;

	public LadderHigh_Porint_Struct() {
	}

	public float XPorint {
		get { return xPorint; }
		set { xPorint = value; }
	}

	public float YPorint {
		get { return yPorint; }
		set { yPorint = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.xPorint = r.readFloat ();
		this.yPorint = r.readFloat ();
	}

}
