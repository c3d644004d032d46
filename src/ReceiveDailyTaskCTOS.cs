/*
 * Serializes packet code 805 carrying one task id int.
 */
using System.IO;
using UnityEngine;

public class ReceiveDailyTaskCTOS : LinkWriteOnlyPacket
{
	private int taskId;

	public ReceiveDailyTaskCTOS (int taskId) : base(805)
	{
		this.taskId=taskId;
		toDo();
	}

	private void toDo ()
	{
		try		
		{
			writeInt(taskId);
		}
		catch(IOException ex)	
		{
			// A write failure is logged and then rethrown out of the constructor.
			Log4NetUitl.unityLog(ex,null);
			throw;
		}
	}
}
