/*
 * Decodes a byte-counted list of daily tasks, a receiveCount byte and a byte-counted list of ints.
 * It then passes both lists, their counts and receiveCount to TaskManager.
 */
using UnityEngine;
using Assets.Script;
using System.Collections.Generic;

public class GetDailyTaskArraySTOC : LinkReadAndWritePacket
{
	private sbyte taskSize;
	private List<DailyTask_Struct> taskList=new List<DailyTask_Struct>();
	private sbyte receiveCount;
	private sbyte receivePrizeListSize;
	private List<int> receivePrizeList=new List<int>();
	
	public GetDailyTaskArraySTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		
		taskSize=readByte();
		
		// Counts are signed bytes, so at most 127 entries are read, and a negative count reads
		// none. Each task is read inline as two ints and then two bytes.
		for(int i=0;i<taskSize;i++)
		{
			DailyTask_Struct task=new DailyTask_Struct();
			task.TaskId=readInt();
			task.CurrNum=readInt();
			task.Done_state=readByte();
			task.Receive_state=readByte();
			taskList.Add(task);
		}
		
		receiveCount=readByte();
		// The second count comes after receiveCount, so the two size bytes are not adjacent in the
		// stream.
		receivePrizeListSize=readByte();
		
		for(int i=0;i<receivePrizeListSize;i++)
		{
			receivePrizeList.Add(readInt());
		}
		
		logic();
	}
	
	private void logic ()
	{
		ManagerClass<TaskManager>.Instance.getDailyTaskArraySTOC(taskSize,taskList,receiveCount,receivePrizeListSize,receivePrizeList);
	}
}
