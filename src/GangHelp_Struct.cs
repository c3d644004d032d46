/*
 * Holds one gang help event read as memberId, type, time and surplus; GangRole_Struct.SetSurplus
 * copies these onto the matching member.
 */
using UnityEngine;

public class GangHelp_Struct {
	public long memberId;
	public string name;
	public sbyte type;
	public long time;
	public int surplus;
	
	public void toRead(LinkReadAndWritePacket r) {
		this.memberId = r.readLong ();
		this.type = r.readByte ();
		this.time = r.readLong ();
		this.surplus = r.readInt ();
	}
}
