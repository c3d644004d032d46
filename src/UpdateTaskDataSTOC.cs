/*
 * Reads one task's id, current count, done state and receive state, and forwards all four values
 * to TaskManager.updateTaskDataSTOC.
 */
using UnityEngine;


 
public class UpdateTaskDataSTOC : LinkReadAndWritePacket
{
	private int taskId;
	private int currNum;
	private sbyte done_state;
	private sbyte receive_state;
	
	public UpdateTaskDataSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		taskId = readInt();
		currNum = readInt();
		done_state = readByte();
		receive_state = readByte();
		logic();
	}
	
	private void logic ()
	{
		ManagerClass<TaskManager>.Instance.updateTaskDataSTOC(taskId,currNum,done_state,receive_state);
	}
}
