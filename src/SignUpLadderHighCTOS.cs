/**
 * 报名高端场
 */
public class SignUpLadderHighCTOS : LinkWriteOnlyPacket
{
    private short type;

    /// <summary>
    /// Code 1501; the body is the short type alone, written when the packet is built.
    /// </summary>
    public SignUpLadderHighCTOS(short types)
        :base(1501)
	{
        type = types;
		logic();
	}
	private void logic()
	{
		try
		{
            writeShort(type);
		}
        catch (System.IO.IOException e)
        {
        }
	}
}
