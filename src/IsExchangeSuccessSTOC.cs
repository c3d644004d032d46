/// <summary>
/// Reads two booleans, double reward first and success second. It passes them to
/// ExchangeWnd.ShowAward in the opposite order.
/// </summary>
public class IsExchangeSuccessSTOC :LinkReadAndWritePacket
{
	private bool isDoubleReward;
	private bool isSuccess;
	
	public IsExchangeSuccessSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		isDoubleReward = readBoolean();
		isSuccess = readBoolean();
		logic();
	}
	
	private void logic()
	{
		Window<ExchangeWnd>.Instance.ShowAward(isSuccess,isDoubleReward);
	}
}
