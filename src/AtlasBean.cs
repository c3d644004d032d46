/*
 * Holds one atlas record in plain fields behind get/set properties. An instance starts empty, or
 * it is filled by copying each value from an UploadAtlas_Struct.
 */
using System.Collections.Generic;
using System;
public class AtlasBean {
	
	/** 图集id */
	private long atlasId;
	/** 角色标识 */
	private long roleId;
	/** 图集类型 */
	private sbyte type; 
	/** 上传次数 */
	private sbyte uploadNum;
	/** 上传日期 */
	private int uploadDate;
	/** 图集名称 */
	private string atlasName;
	/** 图片删除数量 */
	private sbyte deletePointNum;
	/** 图片删除id列表 */
	private List<long> deletePointList = new List<long>();
	/** 角色名 */
	private string roleName;
	/** 获得鲜花数量 */
	private int flowerNum;
		
	/// <summary>
	/// Leaves the numbers at zero, the strings null and the delete list empty.
	/// </summary>
	public AtlasBean() {
			
	}
	/// <summary>
	/// Copies the ten values one to one. deletePointNum and the list's Count are stored separately,
	/// and nothing here keeps them equal.
	/// </summary>
	public AtlasBean(UploadAtlas_Struct data) {
		this.atlasId = data.AtlasId;
		this.roleId = data.RoleId;
		this.type = data.Type;
		this.uploadNum = data.UploadNum;
		this.uploadDate = data.UploadDate;
		this.atlasName = data.AtlasName;
		this.deletePointNum = data.DeletePointNum;
		this.deletePointList = data.DeletePointList;
		this.roleName = data.RoleName;
		this.flowerNum = data.FlowerNum;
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
		
	/// <summary>
	/// Builds debug text from only the first six fields; the delete-point fields, role name and
	/// flower count are left out. For example, atlasId 7 and roleId 3 give
	/// "==atlasId==7==roleId==3==type==…".
	/// </summary>
	public override string ToString ()
	{
		string info = "==atlasId==" + atlasId + "==roleId==" + roleId + "==type==" + type + "==uploadNum==" + uploadNum + "==uploadDate=="  + uploadDate 
					+ "==atlasName==" + atlasName;
			
		return info;
	}
		
}
