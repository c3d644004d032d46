/*
 * Serializes packet code 1815: a name string in UTF form, followed by an int page.
 */
using System.IO;

public class GetVagueFollowCTOS : LinkWriteOnlyPacket
{
	private string name;
	private int page;
	
	public GetVagueFollowCTOS (string names,int pages) : base(1815)
	{
		name = names;
		page = pages;
		logic();
	}
	
	private void logic()
	{
		try		
		{
			writeUTF(name);
			writeInt(page);
		}catch(IOException ex){}
	}
}
