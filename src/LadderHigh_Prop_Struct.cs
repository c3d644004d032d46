/// <summary>
/// Holds one item in use and its remaining time. LadderHigh_Struct.cutTime counts the time down,
/// and addProp refreshes it.
/// </summary>
public class LadderHigh_Prop_Struct {

	//道具ID
	private int itemId;
	
	//道具剩余时间
	private float surplusTime;

	public LadderHigh_Prop_Struct() {
	}

	public int ItemId {
		get { return itemId; }
		set { itemId = value; }
	}

	public float SurplusTime {
		get { return surplusTime; }
		set { surplusTime = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.itemId = r.readInt ();
		// The wire value is a 32-bit int, converted to float when stored.
		this.surplusTime = r.readInt ();
	}

}
