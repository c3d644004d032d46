/*
 * Builds test request 111 by writing an int, one byte and a UTF string, then calls flush, which
 * the other request classes shown don't do.
 */
using System.IO;

public class TestCtoS : LinkWriteOnlyPacket
{
	private int resultcode;
	private byte bys;
	private string str;

	public TestCtoS (int resultcode, byte num, string str) : base (111)
	{
		this.resultcode = resultcode;
		bys = num;
		this.str = str;
		toDo ();
	}

	public void toDo ()
	{
		try {
			writeInt (resultcode);
			writeByte (bys);
			writeUTF (str);
			flush ();
		} catch (IOException ex) {
		}
	}

}
