/*
 * Reads one int of experience and passes it to GradeManager.setLevelAndExp, then writes it to the
 * Unity log.
 */
using Assets.Script.Common;


public class GetExpSTOC : LinkReadAndWritePacket
{
	private int exp;
	public GetExpSTOC (int code, byte[] readData) : base(code, readData) { }
	public override void process ()
	{
		exp = readInt();
		logic();
	}
	
	private void logic ()
	{
		AbsBehaviour<GradeManager>.Instance.setLevelAndExp(exp);
		Log4NetUitl.unityLog(exp+"当前回退经验", null);
	}
}
