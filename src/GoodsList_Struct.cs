/*
 * Holds an item ID and quantity pair, read from the packet as two ints in that order.
 */
using UnityEngine;

public class GoodsList_Struct {
	
	//商品ID
	private int itemid;
	
	//商品数量
	private int itemNum;

	public GoodsList_Struct() {
	}

	public int Itemid {
		get { return itemid; }
		set { itemid = value; }
	}

	public int ItemNum {
		get { return itemNum; }
		set { itemNum = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.itemid = r.readInt ();
		this.itemNum = r.readInt ();



	}
}
