/// <summary>
/// Builds packet code 1107 with an empty body.
/// </summary>
public class GetExchangeInfoCTOS : LinkWriteOnlyPacket
{
	public GetExchangeInfoCTOS () :base(1107)
	{
		logic();
	}
	
	private void logic()
	{
		try		
		{
		}catch(System.IO.IOException ex){}
	}
}
