/*
 * Serializes packet code 1009 carrying a type byte followed by a friend id long.
 */
using System.IO;

internal class RefuseAddFriendCTOS :LinkWriteOnlyPacket
{
	private sbyte type;
	private long friendId;
	
	public RefuseAddFriendCTOS(sbyte type,long friendId) : base(1009)
	{
		this.type=type;
		this.friendId=friendId;
		toDo();
	}

	public void toDo()
	{
		try		
		{
			writeByte(type);
			writeLong(friendId);
		}catch(IOException ex){}
	}
}
