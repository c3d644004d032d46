/*
 * Serializes packet code 1811 at construction, carrying one follow id as a long.
 */
using System.IO;

public class GetFollowSingleNoticeCTOS : LinkWriteOnlyPacket
{
	private long followId;
	
	public GetFollowSingleNoticeCTOS (long followIds) : base(1811)
	{
		followId = followIds;
		logic();
	}
	
	private void logic()
	{
		try		
		{
			writeLong(followId);
		}catch(IOException ex){}
	}
}
