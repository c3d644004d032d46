/*
 * Holds one contestant's live state: identity, header, items in use with remaining times, click
 * points, score, hp, blessing, streak and level. toRead fills it from a packet, including two
 * counted lists. addPorint, addIntegral, cutTime and addProp then update the state locally. Clicks
 * build up in the point list until addIntegral clears them and sets a new score.
 */
using UnityEngine;
using System.Collections.Generic;

public class LadderHigh_Struct {

	//选手ID
	private long contestantId;
	
	//选手名字
	private string name;
	
	//选手使用的道具数量
	private short propSize;
	
	//鼠标点击的坐标数量
	public short porintSize;

	//积分
	public int integral;

	//玩家头像索引
	private int headerId;

	private int hpValue;

	//是否在祝福状态
	private bool isBlessing;
	
	//连胜次数
	private int lianSheng;
	
	//等级称号
	private int level;

	/// <summary>
	/// Static and shared by every contestant.
	/// </summary>
	public static int maxHp = 3; //默认最大体力是三
	
	//使用的道具
	public List<LadderHigh_Prop_Struct> ladderhigh_prop_struct_list = new List<LadderHigh_Prop_Struct>();
	
	public List<LadderHigh_Porint_Struct> ladderhigh_porint_struct_list = new List<LadderHigh_Porint_Struct>();
	
	
	/// <summary>
	/// Starts at 1, so a new instance counts as online until set otherwise.
	/// </summary>
	private sbyte offState = 1; //0为 离线 1为 在线 

	public LadderHigh_Struct() {
	}

	public long ContestantId {
		get { return contestantId; }
		set { contestantId = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public short PropSize {
		get { return propSize; }
		set { propSize = value; }
	}

	/// <summary>
	/// Returns integral plus porintSize, truncated to short. Example: integral 20 with 3 recorded
	/// clicks gives 23.
	/// </summary>
	public short PorintSize {
		get { return (short)(integral + porintSize);  }
	}

	public int HeaderId {
		get { return headerId; }
		set { headerId = value; }
	}

	public int HpValue {
		get { return hpValue; }
		set { hpValue = value; }
	}

	public bool IsBlessing {
		get { return isBlessing; }
		set { isBlessing = value; }
	}

	public int LianSheng {
		get { return lianSheng; }
		set { lianSheng = value; }
	}

	public int Level {
		get { return level; }
		set { level = value; }
	}


	#region 数据交互 读 写

	/// <summary>
	/// Order on the wire: ID, name, header, the item count with that many items, the point count
	/// with that many points, then hp, blessing, streak and level.
	/// </summary>
	public void toRead(LinkReadAndWritePacket r) {
		this.contestantId = r.readLong ();
		this.name = r.readUTF ();
		this.headerId = r.readInt ();
		this.propSize = r.readShort ();
		// Each item reads itself from the same reader, consuming its int ID and int time in turn.
		for (int i = 0; i < propSize; i++) {
			LadderHigh_Prop_Struct lhp = new LadderHigh_Prop_Struct();
			lhp.toRead(r);
			ladderhigh_prop_struct_list.Add(lhp);
		}
		// Stored in the public field, so PorintSize reflects the received count until the list
		// changes.
		this.porintSize = r.readShort ();
		for (int i = 0; i < porintSize; i++) {
			LadderHigh_Porint_Struct lpp = new LadderHigh_Porint_Struct();
			lpp.toRead(r);
			ladderhigh_porint_struct_list.Add(lpp);
		}
		
		this.hpValue = r.readInt();
		this.isBlessing = r.readBoolean();
		this.lianSheng = r.readInt();
		this.level = r.readInt();
	}

	/// <summary>
	/// Keeps porintSize equal to the list count after each added click.
	/// </summary>
	public void addPorint(float x, float y) {
		LadderHigh_Porint_Struct lpp = new LadderHigh_Porint_Struct();
		lpp.XPorint = x;
		lpp.YPorint = y;
		ladderhigh_porint_struct_list.Add(lpp);
		porintSize = (short)ladderhigh_porint_struct_list.Count;
	}
	
	/// <summary>
	/// 每隔一段时间加积分
	/// </summary>
	/// <param name="integral">Integral.</param>
	public void addIntegral(int integral) {
		// Clears all clicks and replaces integral rather than adding to it. Example: integral 20
		// with 3 clicks shows PorintSize 23; addIntegral(25) makes it 25.
		porintSize = 0;
		ladderhigh_porint_struct_list.Clear ();
		this.integral = integral;
	}
	
	/// <summary>
	/// Subtracts time from every item and removes those at or below zero, returning their item IDs.
	/// It returns null when the list is null or empty, and an empty list when nothing expires.
	/// Example: times 1.0 and 3.0 with time 1.5 remove the first item at -0.5 and leave the second
	/// at 1.5.
	/// </summary>
	public List<int> cutTime(float time) {
		if (ladderhigh_prop_struct_list == null || ladderhigh_prop_struct_list.Count <= 0)
			return null;
		List<int> removeGoodsId = new List<int>();
		for (int i = 0; i < ladderhigh_prop_struct_list.Count; i++) {
			ladderhigh_prop_struct_list[i].SurplusTime -= time;
			if (ladderhigh_prop_struct_list[i].SurplusTime <= 0) {
				removeGoodsId.Add(ladderhigh_prop_struct_list[i].ItemId);
				ladderhigh_prop_struct_list.Remove(ladderhigh_prop_struct_list[i]);
				// Steps back because Remove shifts the next item into index i, which must be
				// checked too.
				i--;
			}
		}
		return removeGoodsId;
	}
	
	/// <summary>
	/// For an item ID already present, only the existing entry's time is overwritten and the passed
	/// object is not stored. Otherwise the passed object itself is appended.
	/// </summary>
	public void addProp(LadderHigh_Prop_Struct prop) {
		if (ladderhigh_prop_struct_list == null)
			ladderhigh_prop_struct_list = new List<LadderHigh_Prop_Struct>();
		LadderHigh_Prop_Struct p = ladderhigh_prop_struct_list.Find((LadderHigh_Prop_Struct predicate) => {
			return predicate.ItemId == prop.ItemId;
		});
		if (p != null) {
			p.SurplusTime = prop.SurplusTime;
		} else {
			ladderhigh_prop_struct_list.Add(prop);
		}
	}
	#endregion

	public sbyte OffState {
		get { return offState; }
		set { offState = value; }
	}
}
