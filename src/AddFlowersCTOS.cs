/*
 * Builds outgoing packet code 2103: the constructor stores its five arguments and at once writes
 * them into the packet body.
 */
using System.IO;
using Assets.Script.IO.Event;

public class AddFlowersCTOS : LinkWriteOnlyPacket {

	private long roleId;        //  玩家id
	private sbyte flowersNum;   //  赠送的鲜花数量
	private sbyte needNum;      //  玩家拥有的鲜花数量
	private sbyte typePraise;   //  0是vip鲜花 1是看好详情界面赠送不限制鲜花数的小红花
	private long atlasId;
	
	public AddFlowersCTOS (long roleIds,sbyte flowersNums,sbyte NeedNum,sbyte typePraise,long atlasId) : base(2103){
		roleId = roleIds;
		flowersNum = flowersNums;
		needNum = NeedNum;
		this.typePraise=typePraise;
		this.atlasId=atlasId;
		logic();
	}
	
	private void logic()
	{
		try		
		{
			// Field order is the wire layout: a long, three single bytes, then a long.
			writeLong(roleId);
			writeByte(flowersNum);
			writeByte(needNum);
			writeByte(typePraise);
			writeLong(atlasId);
		}catch(IOException ex){}
	}
}
