/// <summary>
/// Serializes packet code 809 with a single int id as its body.
/// </summary>
public class GetTaskPrizeCTOS: LinkWriteOnlyPacket
{
	private int id;
	
	public GetTaskPrizeCTOS(int ids): base(809)
	{
		id = ids;
		logic();
	}

	private void logic()
	{
		try		
		{
			writeInt(id);
		}catch(System.IO.IOException ex){}
	}
}
