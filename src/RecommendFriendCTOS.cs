using System.IO;

/// <summary>
/// Requests recommended friends; the packet carries only its code, 1011.
/// </summary>
internal class RecommendFriendCTOS :LinkWriteOnlyPacket
{
	public RecommendFriendCTOS() : base(1011)
	{
		toDo();
	}
	
	public void toDo()
	{
		try		
		{
		}catch(IOException ex){}
	}
}
