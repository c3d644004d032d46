/*
 * Decodes a short-counted list of EnergyCount_Strutct entries, each of which reads itself through
 * readenergy. The new list is assigned to energyCountMap on FriendsWnd, replacing the previous
 * one.
 */
using System.Collections.Generic;

internal class GiveFriendEnergySTOC :LinkReadAndWritePacket
{
	private short energyCountMapSize;
	private List<EnergyCount_Strutct> energyCountMap=new List<EnergyCount_Strutct>();
	
	public GiveFriendEnergySTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		energyCountMapSize=readShort();
		for(int i=0;i<energyCountMapSize;i++)
		{
			EnergyCount_Strutct item=new EnergyCount_Strutct();
			item.readenergy(this);
			energyCountMap.Add(item);
		}
		
		logic();
	}
	
	public void logic()
	{
		Window<FriendsWnd>.Instance.energyCountMap=energyCountMap;
	}
}
