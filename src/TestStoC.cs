/*
 * Reads one value of each primitive kind in fixed order into locals: byte, short, int, long,
 * float, double, boolean, then a UTF string. It then calls logic.
 */
using System;

public class TestStoC : LinkReadAndWritePacket
{
	public TestStoC (int code, byte[] readData) : base (code, readData)
	{

	}

	public override void process ()
	{        
		sbyte byteValue = readByte ();
		int shortValue = readShort ();
		int intValue = readInt ();
		Int64 longValue = readLong ();
		Single floatValue = readFloat ();

		Double doubleValue = readDouble ();
		bool boolValue = readBoolean ();
		string str = readUTF ();
		logic ();
	}

	public void logic ()
	{
	}
}
