/*
 * Holds a gang's details: IDs and names of the gang, its president and a role, plus level, icon,
 * creation time, experience, member counts, join level, notice and rename count. toRead reports
 * success as a bool instead of throwing.
 */
using UnityEngine;

public class GameGang_Struct {


	public long gangId;
	public string gangName;
	public long presidentId;
	public string presidentName;
	public long roleId;
	public string roleName;

	public sbyte gangLevel; //帮派等级

	public sbyte icoId; //帮派图标id
	public long createTime; //成立时间

	public long gangExp; //帮派经验

	public int roleCount;
	public int maxRoleCount;

	public  int injoinLevel; //加入等级
	
	public string notice; //帮派公告

	public  int changNameCount; //修改名称次数
	

	/// <summary>
	/// Wire order differs from declaration order: presidentName and roleName come after the member
	/// counts. If any read throws, the method returns false; fields read before the failure keep
	/// their new values and the rest keep their old ones.
	/// </summary>
	public bool toRead(LinkReadAndWritePacket r){
		try{
			gangId = r.readLong();
			gangName = r.readUTF();
			presidentId = r.readLong();
			gangLevel = r.readByte();
			icoId = r.readByte();
			createTime = r.readLong();
			roleId = r.readLong();
			gangExp = r.readLong();
			roleCount = r.readInt();
			maxRoleCount = r.readInt();
			presidentName = r.readUTF();
			roleName = r.readUTF();
			injoinLevel = r.readInt();
			notice = r.readUTF();
			changNameCount = r.readInt();
			return true;
		}catch(System.Exception){
			return false;
		}
	}
}
