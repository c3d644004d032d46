/// <summary>
/// Reads one int exchange id and stores it directly in the mUsID field of the ExchangeWnd instance.
/// </summary>
public class GetExchangeInfoSTOC :LinkReadAndWritePacket
{
	private int exchangeId;
	
	public GetExchangeInfoSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		exchangeId = readInt();
		logic();
	}
	
	private void logic()
	{
		Window<ExchangeWnd>.Instance.mUsID = exchangeId;
	}
}
