/*
 * Serializes packet code 1007 carrying one friend id, the code SendPacketFactory turns into
 * DeletFriedEvent.
 */
using System.IO;

internal class DeleteFriendCTOS :LinkWriteOnlyPacket
{
	private long friendId;
	
	public DeleteFriendCTOS(long friendId) : base(1007)
	{
		this.friendId=friendId;
		toDo();
	}
	
	public void toDo()
	{
		try		
		{
			writeLong(friendId);
		}catch(IOException ex){}
	}

}
