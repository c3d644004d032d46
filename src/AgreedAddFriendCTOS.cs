/*
 * Serializes packet code 1005 at construction time, carrying a type byte followed by a friend id
 * long.
 */
using System.IO;


public class AgreedAddFriendCTOS : LinkWriteOnlyPacket
{
	private sbyte type;
	private long friendId;
	
	public AgreedAddFriendCTOS(sbyte type,long friendId) : base(1005)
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
