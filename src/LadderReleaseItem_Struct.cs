/*
 * Holds one contestant's list of items in use: the contestant ID, a short count, and that many
 * items, each reading its own ID and time from the same reader.
 */
using System.Collections.Generic;

public class LadderReleaseItem_Struct {

	//选手ID
	private long contestantId;
	
	//选手使用的道具数量
	private short propSize;
	
	//使用的道具
	private List<LadderHigh_Prop_Struct> propList = new List<LadderHigh_Prop_Struct>();

	public LadderReleaseItem_Struct() {
	}

	public long ContestantId {
		get { return contestantId; }
		set { contestantId = value; }
	}

	public short PropSize {
		get { return propSize; }
		set { propSize = value; }
	}

	public List<LadderHigh_Prop_Struct> PropList {
		get { return propList; }
		set { propList = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.contestantId = r.readLong ();
		this.propSize = r.readShort ();
		// Items are appended to propList; a count of zero or less reads none.
		for (int i = 0; i < propSize; i++) {
			LadderHigh_Prop_Struct lhp = new LadderHigh_Prop_Struct();
			lhp.toRead(r);
			propList.Add(lhp);
		}
	}
}
