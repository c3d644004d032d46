/// <summary>
/// Reads a type byte, a dupId int and a back boolean, in that order, into fields; logic takes no
/// further action.
/// </summary>
public class OpenDuplicateSTOC : LinkReadAndWritePacket
{
	private sbyte type;
	private int dupId;
	private bool back;
	
	public OpenDuplicateSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		type = readByte();
		dupId = readInt();
		back = readBoolean();
		logic();
	}
	
	private void logic ()
	{
	}
}
