using System.IO;

/// <summary>
/// Requests the friend list; the packet carries only its code, 1001.
/// </summary>
internal class LoadFriendListCTOS : LinkWriteOnlyPacket
{
	public LoadFriendListCTOS() : base(1001)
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
