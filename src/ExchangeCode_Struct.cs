/*
 * Holds one exchange-code entry taken from a packet: an email ID, day, hour, minute, item ID, item
 * name, the code string and a month. toRead fills the fields in a fixed wire order, with month
 * last after both strings. Any change to that order shifts every later field.
 */
using UnityEngine;

public class ExchangeCode_Struct {

	//邮件ID
	private long emailId;

	//天
	private sbyte day;

	//小时
	private sbyte hour;

	//分
	private sbyte minute;

	//物品ID
	private int leaf;

	//物品名称
	private string goodName;

	//兑换码
	private string exchangeCode;

	//月
	private sbyte month;


	public ExchangeCode_Struct() {
	}

	public long EmailId {
		get { return emailId; }
		set { emailId = value; }
	}

	public sbyte Day {
		get { return day; }
		set { day = value; }
	}

	public sbyte Hour {
		get { return hour; }
		set { hour = value; }
	}

	public sbyte Minute {
		get { return minute; }
		set { minute = value; }
	}

	public int Leaf {
		get { return leaf; }
		set { leaf = value; }
	}

	public string GoodName {
		get { return goodName; }
		set { goodName = value; }
	}

	public string ExchangeCode {
		get { return exchangeCode; }
		set { exchangeCode = value; }
	}

	public sbyte Month {
		get { return month; }
		set { month = value; }
	}

	/// <summary>
	/// Reads straight from r, so r is left just past this entry for the caller's next read.
	/// </summary>
	public void toRead(LinkReadAndWritePacket r) {
		this.emailId = r.readLong ();
		this.day = r.readByte ();
		this.hour = r.readByte ();
		this.minute = r.readByte ();
		this.leaf = r.readInt ();
		this.goodName = r.readUTF();
		this.exchangeCode = r.readUTF();
		this.month = r.readByte ();
	}
}
