/*
 * Holds one gang member's state read from a packet, plus local help tracking. That tracking uses
 * surplus, type, time and stealTime, updated by SetSurplus and AddSurplus. StealTime reports the
 * last stamped moment pushed forward by a configured number of seconds.
 */
using System;

public class GangRole_Struct {
	public long roleId;
	
	public string roleName;
	
	public long roleContribution;
	
	public sbyte rolePosition;
	
	public long gangId;
	
	public sbyte roleSign;
	
	public sbyte roleHelpCount;
	
	public long outTime;
	
	public sbyte outState;
	
	public long joinTime;

	public sbyte count;

	public int surplus;
	
	/// <summary>
	/// Starts at 0 and becomes 1 once AddSurplus brings surplus up to MaxSurplus.
	/// </summary>
	public sbyte type = 0;
	
	public long time = 0;
	
	//第一次偷到体力的时间
	private DateTime stealTime = DateTime.MinValue;
	
	public void toRead(LinkReadAndWritePacket r) {
		this.roleId = r.readLong ();
		this.roleName = r.readUTF ();
		this.roleContribution = r.readLong ();
		this.rolePosition = r.readByte ();
		this.gangId = r.readLong ();
		this.roleSign = r.readByte ();
		this.roleHelpCount = r.readByte ();
		this.outTime = r.readLong ();
		this.outState = r.readByte ();
		this.joinTime = r.readLong ();
		this.count = r.readByte ();
	}

	//0：取消  1：领取 2：帮助 3：余额
	public bool SetSurplus(GangHelp_Struct help) {
		// On a member ID mismatch it returns false and changes nothing.
		if (help.memberId != roleId)
			return false;
		surplus = help.surplus;
		type = help.type;
		time = help.time;
		return true;
	}

	public DateTime StealTime {
		get { 
			//配置的最小时间间隔为秒
			return stealTime.AddSeconds((int)Singleton<MiscellaneousManager> .Instance.GetItem(38).factor);
		}
	}

	public override string ToString ()
	{
		return string.Format ("name:{0},RoleId:{1},surplus:{2},type:{3}",roleName,roleId,surplus,type);
	}


	/// <summary>
	/// Static threshold shared by every instance.
	/// </summary>
	public static int MaxSurplus = 10;
	
	/// <summary>
	/// Example: surplus 9 and AddSurplus() gives 10, which reaches MaxSurplus, so type becomes 1
	/// and stealTime is stamped now. Surplus 5 and AddSurplus(-1) gives 4 and stamps stealTime
	/// through the -1 branch.
	/// </summary>
	public void AddSurplus(int count = 1){
		surplus += count;
		if(surplus >= MaxSurplus){
			type = 1;
			stealTime = DateTime.Now;
		}
		//如果是-1 则是 取消 做时间戳标记处理
		if(count == -1){
			this.stealTime = DateTime.Now;
		}
	}

	/// <summary>
	/// Decrements roleHelpCount by one with no lower bound check.
	/// </summary>
	public void CutHelpCount() {
		roleHelpCount--;
	}
}
