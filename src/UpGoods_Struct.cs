/*
 * Holds an item ID and its purchase limit, read from the packet as two ints in that order.
 */
using UnityEngine;

public class UpGoods_Struct {
	
	//商品ID
	private int itemId;
	
	//购买的上限
	private int overNum;

	public UpGoods_Struct() {
	}

	public int ItemId {
		get { return itemId; }
		set { itemId = value; }
	}

	public int OverNum {
		get { return overNum; }
		set { overNum = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.itemId = r.readInt ();
		this.overNum = r.readInt ();
	}

}
