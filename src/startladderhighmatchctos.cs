/**
 * 知道游戏准备就绪
 */
public class StartLadderHighMatchCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// Code 1503; logic writes nothing, so no body fields follow.
    /// </summary>
    public StartLadderHighMatchCTOS()
        : base(1503)
	{
		logic();
	}
	private void logic()
	{
		try
		{
		}
        catch (System.IO.IOException e)
        {
        }
	}
}
