/*
 * Holds one uploaded atlas: atlas ID, owner ID, type, upload count, upload date, name, a counted
 * list of deleted stamp IDs, owner nickname and flowers received. toRead reads the deleted-ID list
 * between the name and the nickname. Every field after that list depends on the count being right.
 */
using UnityEngine;
using System.Collections.Generic;
public class UploadAtlas_Struct {

	//图集ID
	private long atlasId;
	
	//当前用户ID
	private long roleId;
	
	//图集类型 0：系统  1：上传
	private sbyte type;
	
	//上传次数
	private sbyte uploadNum;
	
	//上传日期
	private int uploadDate;
	
	//图片名称
	private string atlasName;
	
	//删除印章的数量
	private sbyte deletePointNum;

	/// <summary>
	/// Deleted stamp IDs, one long each, appended by toRead.
	/// </summary>
	private List<long> deletePointList = new List<long>();
	
	//当前用户昵称
	private string roleName;
	
	//当前用户获得的献花数量
	private int flowerNum;
	

	public UploadAtlas_Struct() {
	}

	public long AtlasId {
		get { return atlasId; }
		set { atlasId = value; }
	}

	public long RoleId {
		get { return roleId; }
		set { roleId = value; }
	}

	public sbyte Type {
		get { return type; }
		set { type = value; }
	}

	public sbyte UploadNum {
		get { return uploadNum; }
		set { uploadNum = value; }
	}

	public int UploadDate {
		get { return uploadDate; }
		set { uploadDate = value; }
	}

	public string AtlasName {
		get { return atlasName; }
		set { atlasName = value; }
	}

	public sbyte DeletePointNum {
		get { return deletePointNum; }
		set { deletePointNum = value; }
	}

	public List<long> DeletePointList {
		get { return deletePointList; }
		set { deletePointList = value; }
	}

	public string RoleName {
		get { return roleName; }
		set { roleName = value; }
	}

	public int FlowerNum {
		get { return flowerNum; }
		set { flowerNum = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.atlasId = r.readLong ();
		this.roleId = r.readLong ();
		this.type = r.readByte ();
		this.uploadNum = r.readByte ();
		this.uploadDate = r.readInt ();
		this.atlasName = r.readUTF ();
		// A single signed byte gives the list length, so at most 127 IDs follow; zero or less
		// reads none.
		this.deletePointNum = r.readByte ();
		for (int i =0; i<deletePointNum; i++) {
			deletePointList.Add(r.readLong());
		}
		// Read only after all listed IDs have been consumed.
		this.roleName = r.readUTF ();
		this.flowerNum = r.readInt ();
	}
}
