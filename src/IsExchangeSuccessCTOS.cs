/// <summary>
/// Serializes packet code 1109 at construction, with a single exchange id byte as its body.
/// </summary>
public class IsExchangeSuccessCTOS : LinkWriteOnlyPacket
{
	private sbyte exchangeId;
	
	public IsExchangeSuccessCTOS (sbyte exchangeIds) : base(1109)
	{
		exchangeId = exchangeIds;
		logic();
	}
	
	private void logic()
	{
		try		
		{
			writeByte(exchangeId);
		}catch(System.IO.IOException ex){}
	}
}
