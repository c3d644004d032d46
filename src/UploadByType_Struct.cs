/*
 * Holds one user summary by type: ID, sex, nickname, flowers sent, a completed-collection count,
 * and a counted list of newly added atlas ints. toRead fills these in that order. The list length
 * comes from the int read just before it.
 */
using UnityEngine;
using System.Collections.Generic;
public class UploadByType_Struct {

	//用户ID
	private long roleId;
	
	//用户性别
	private int sex;
	
	//用户昵称
	private string name;
	
	//发送荷花数量
	private int fabulous;
	
	//集满妙可数量
	private int dekaroCount;
	
	//图集新增数量
	private int updateSize;

	private List<int> updateList = new List<int>();

	public UploadByType_Struct() {
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public int Sex {
		get { return sex; }
		set { sex = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public int Fabulous {
		get { return fabulous; }
		set { fabulous = value; }
	}

	public int DekaroCount {
		get { return dekaroCount; }
		set { dekaroCount = value; }
	}

	public int UpdateSize {
		get { return updateSize; }
		set { updateSize = value; }
	}

	public List<int> UpdateList {
		get { return updateList; }
		set { updateList = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.roleId = r.readLong ();
		// Sex arrives as one signed byte and is widened to int.
		this.sex = r.readByte ();
		this.name = r.readUTF ();
		this.fabulous = r.readInt ();
		this.dekaroCount = r.readInt ();
		// Set through the property; the loop then reads that many ints into updateList, appending
		// to it. Zero or less reads none.
		this.UpdateSize = r.readInt ();
		for (int i = 0; i<UpdateSize; i++) {
			updateList.Add(r.readInt());
		}
	}

}
