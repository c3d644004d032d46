using System.IO;

/// <summary>
/// Request for the daily task list; the packet carries only its code, 801, and no body.
/// </summary>
public class GetDailyTaskArrayCTOS : LinkWriteOnlyPacket
{
	public GetDailyTaskArrayCTOS () : base(801)
	{
		toDo();
	}

	private void toDo ()
	{
		try
		{
		}
		catch(IOException)
		{
			throw;
		}
	}
}
