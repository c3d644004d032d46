using UnityEngine;
using System.IO;
/// <summary>
///  游戏结束时候向服务器上传游戏的成绩
/// </summary>
public class ClientBattleCTOS : LinkWriteOnlyPacket
{
	/// <summary>
	/// 战斗key
	/// </summary>
	public string fightKey;
	/// <summary>
	/// 是否胜利
	/// </summary>
	public byte isWin;
	/// <summary>
	/// 是否通关
	/// </summary>
	private byte dupStart;
	/// <summary>
	///用时
	/// </summary>
	private float time;
	/// <summary>
	/// 累计得到的图谱数量
	/// </summary>
	private int atlasCount;
    /// <summary>
    /// 心数量
    /// </summary>
    private int uploadCount;
	
	/// <summary>
	/// Protocol 411: fight key as UTF, win and clear flags as bytes, time as float, then two ints;
	/// the server reads them in this order.
	/// </summary>
	public ClientBattleCTOS(string fightKey, byte isWin, byte dupStart, float time, int atlasCount,int uploadCount) : base(411)
	{
		this.fightKey = fightKey;
		this.isWin = isWin;
		this.dupStart = dupStart;
		this.time = time;
		this.atlasCount = atlasCount;
        this.uploadCount = uploadCount;
		toDo();
	}
	public void toDo()
	{
		try
		{
			writeUTF(fightKey);
			writeByte(isWin);
			writeByte(dupStart);
			writeFloat(time);
			writeInt(atlasCount);
            writeInt(uploadCount);
		}
		catch(IOException e)
		{
			e.ToString();
		}
	}
}
