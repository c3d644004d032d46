/*
 * Builds packet code 907 with an empty body; LoadFriendListSTOC.Yet constructs and sends it.
 */
using System.IO;

internal class GiveFriendEnergyCTOS : LinkWriteOnlyPacket
{
	public GiveFriendEnergyCTOS() :base(907)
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
