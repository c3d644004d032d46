/*
 * Holds one mall item: its ID, a weekday count, a sale state and a gift-day count. toRead fills
 * these through the properties and logs each record.
 */
using UnityEngine;

public class GoodsMall_Struct {

	//道具ID
	private int itemId;
	
	//周几
	private sbyte dayCount;
	
	//道具状态 0 禁售 1可售 
	private sbyte state;
	
	//赠送天数
	private sbyte giveCount;

	public GoodsMall_Struct() {
	}

	public int ItemId {
		get { return itemId; }
		set { itemId = value; }
	}

	public sbyte DayCount {
		get { return dayCount; }
		set { dayCount = value; }
	}

	public sbyte State {
		get { return state; }
		set { state = value; }
	}

	public sbyte GiveCount {
		get { return giveCount; }
		set { giveCount = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		// Setting through properties stores the same values as setting the fields, since each
		// setter only assigns.
		ItemId = r.readInt ();
		DayCount = r.readByte ();
		State = r.readByte ();
		GiveCount = r.readByte ();
		// Logs every record read.
		Log4NetUitl.unityLog ("ID:" + ItemId + "==Count:" + DayCount + "==State:" + State + "==GiveCount:" + GiveCount);
	}
}
