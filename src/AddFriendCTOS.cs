/*
 * Serializes a friend request as packet code 1003: the name as a UTF string, followed by the id as
 * a long.
 */
using UnityEngine;
using System.IO;

public class AddFriendCTOS : LinkWriteOnlyPacket
{	
	private string friendName;
	private long friendId;

	public AddFriendCTOS(string name,long id) : base(1003)
	{
		friendName=name;
		friendId=id;
		toDo();
	}

	public void toDo()
	{
		try		
		{
			writeUTF(friendName);
			writeLong(friendId);
		}catch(System.IO.IOException ex){}
	}

}
