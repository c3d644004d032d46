/*
 * Base for outgoing packets: a growable byte buffer that encodes values big-endian and strings as
 * length-prefixed modified UTF-8, plus static helpers that send a finished array over HTTP, a
 * thread pool or a socket. The constructor always writes the packet code as a short and
 * Player.Pwdkey as a UTF string, so every body a subclass writes follows that header and
 * Player.Pwdkey must be set before the packet is built. Subclasses write their fields in the
 * constructor; getWriteData then copies the filled part of the buffer once and returns that copy
 * for sending.
 */
using System;


public class LinkWriteOnlyPacket : Packet{
	protected int wirteLegnth;
	protected  byte[]   writeData;
	protected  byte[]   writeData1;
	/// <summary>
	/// Number of bytes filled in buf; every write appends at this offset.
	/// </summary>
	private int writeCount;
	/// <summary>
	/// Set by flush; getWriteData copies the buffer only while this is false.
	/// </summary>
	protected bool isFlushed;
	/// <summary>
	/// Starts at 64 bytes and grows only by what each write needs.
	/// </summary>
	protected byte[] buf=new byte[64];
	protected  bool sendImmediately = true;
	private const byte ISLONGTH = 4;
	private int i;
	
	public LinkWriteOnlyPacket (int code) : base (code) {
        // Logs odd non-zero codes; the outgoing requests here (1, 3, 103, 109, 1505) are all odd.
        if(code%2 != 0 && code != 0)
        {
            Log4NetUitl.unityLog("发送消息=" + code);
        }
        writeShort(code);
        writeUTF(Player.Pwdkey);
	}
	
	public int getWriteLength () {
		
		return getWriteData().Length;
	}
	
	/// <summary>
	/// Copies on the first call only; later calls return that same array even if more bytes were
	/// written since.
	/// </summary>
	public  byte[] getWriteData () {
		if (!isFlushed) {
			try {
				flush();
			} catch (Exception e) {
			}
		}	
		return writeData;
	}
	
	/// <summary>
	/// Trims buf to writeCount bytes: with the 64-byte start buffer and 10 bytes written, writeData
	/// has length 10.
	/// </summary>
	public void flush () {
		writeData = null;
		writeData = new byte[writeCount];
		Array.Copy (buf, writeData, writeCount);

		
		isFlushed = true;
	}

	/// <summary>
	/// Grows by one byte when full; the value is cut to its low 8 bits, so 300 is stored as 44.
	/// </summary>
	public void writeByte (int b) {
		int newcount = writeCount + 1;
		if (newcount > buf.Length) {
			byte[] newbuf = new byte[buf.Length + 1];
			buf.CopyTo (newbuf, 0);
			this.buf = newbuf;
		}
		
		buf[writeCount] = (byte) b;
		writeCount = newcount;
	}

	public void writeBoolean (bool b) {
		writeByte (b ? 1 : 0);
	}

	/// <summary>
	/// Stores the low 16 bits high byte first: 258 becomes 0x01 0x02; a code above 65535 loses its
	/// upper bits.
	/// </summary>
	public void writeShort (int v) {
		int newcount = writeCount + 2;
		if (newcount > buf.Length) {
			byte[] newbuf = new byte[buf.Length + 2];
			buf.CopyTo (newbuf, 0);
			this.buf = newbuf;
		}
		buf[writeCount] = (byte) ((rightMove(v, 8)) & 0xFF);
        buf[writeCount + 1] = (byte)((rightMove(v, 0)) & 0xFF);
		writeCount = newcount;
	}

	/// <summary>
	/// Four bytes, most significant first, matching readInt on the receiving side.
	/// </summary>
	public void writeInt (int v) {
		int newcount = writeCount + 4;
		if (newcount > buf.Length) {
			byte[] newbuf = new byte[buf.Length + 4];
			buf.CopyTo (newbuf, 0);
			this.buf = newbuf;
		}
        buf[writeCount] = (byte)((rightMove(v, 24)) & 0xFF);
        buf[writeCount + 1] = (byte)((rightMove(v, 16)) & 0xFF);
        buf[writeCount + 2] = (byte)((rightMove(v, 8)) & 0xFF);
        buf[writeCount + 3] = (byte)((rightMove(v, 0)) & 0xFF);
		writeCount = newcount;
	}

	/// <summary>
	/// Eight bytes, most significant first; each (byte) cast keeps the low 8 bits of the shifted
	/// value.
	/// </summary>
	public void writeLong (long v) {
		int newcount = writeCount + 8;
		if (newcount > buf.Length) {
			byte[] newbuf = new byte[buf.Length + 8];
			buf.CopyTo (newbuf, 0);
			this.buf = newbuf;
		}
		buf[writeCount] = (byte) (rightMoves(v, 56));
		buf[writeCount + 1] = (byte) (rightMoves(v, 48));
		buf[writeCount + 2] = (byte) (rightMoves(v, 40));
		buf[writeCount + 3] = (byte) (rightMoves(v, 32));
		buf[writeCount + 4] = (byte) (rightMoves(v, 24));
		buf[writeCount + 5] = (byte) (rightMoves(v, 16));
		buf[writeCount + 6] = (byte) (rightMoves(v, 8));
		buf[writeCount + 7] = (byte) (rightMoves(v, 0));
		writeCount = newcount;
	}

	/// <summary>
	/// Sends the float's IEEE bit pattern as an int, the counterpart of readFloat.
	/// </summary>
	public void writeFloat (float v) {
		writeInt (BitConverter.ToInt32(BitConverter.GetBytes(v), 0));
	}

	public void writeDouble (double v) {
		writeLong (BitConverter.ToInt64 ((BitConverter.GetBytes (v)), 0));
	}

	/// <summary>
	/// Writes a two-byte byte count, then the chars as modified UTF-8; null is written as an empty
	/// string, a zero length.
	/// </summary>
	public void writeUTF (string str) {
        if (str == null)
        {
            str = string.Empty;
        }
		int strlen = str.Length;
		int utflen = 0;
		int c;
		int pos = 0;
		
		// First pass sizes the output: 1 byte for 0x0001-0x007F, 3 above 0x07FF, 2 otherwise, so
		// the NUL char takes 2 bytes. For "a中" the count is 1 + 3 = 4.
		for (int j = 0; j < strlen; j ++) {
			c = char.Parse(str.Substring(j, 1));
			if ((c >= 0x0001) && (c <= 0x007F)) {
				utflen++;
			} else if(c > 0x07FF) {
				utflen += 3;
			} else {
				utflen += 2;
			}
		}
		// A string needing more than 65535 bytes writes nothing, not even a length.
		if (utflen > 65535) {
			return;
		}
		
		byte[] bytearr = new byte[utflen + 2];
		
		// Length prefix high byte first, e.g. 4 gives 0x00 0x04.
		bytearr[pos ++] = (byte) ((rightMove(utflen, 8)) & 0xFF);
		bytearr[pos ++] = (byte) ((rightMove(utflen, 0)) & 0xFF);
		
		i = 0;
		// ASCII fast path up to the first char needing more than one byte; i is a field, so the
		// index carries into the next loop.
		for (i = 0; i < strlen; i ++) {
			c = char.Parse(str.Substring(i, 1));
			if (!((c >= 0x0001) && (c <= 0x007F))) break;
			bytearr[pos++] = (byte) c;
		}
		
		for (; i < strlen; i ++) {
			c = char.Parse(str.Substring(i, 1));
			if ((c >= 0x0001) && (c <= 0x007F)) {
				bytearr[pos ++] = (byte) c;
			} else if (c > 0x07FF) {
				// Three-byte form 1110xxxx 10xxxxxx 10xxxxxx; 0x4E2D gives E4 B8 AD.
				bytearr[pos ++] = (byte) (0xE0 | ((c >> 12) & 0x0F));
				bytearr[pos ++] = (byte) (0x80 | ((c >> 6) & 0x3F));
				bytearr[pos ++] = (byte) (0x80 | ((c >> 0) & 0x3F));
			} else {
				// Two-byte form 110xxxxx 10xxxxxx; 0xE9 gives C3 A9.
				bytearr[pos ++] = (byte) (0xC0 | ((c >> 6) & 0x1F));
				bytearr[pos ++] = (byte) (0x80 | ((c >> 0) & 0x3F));
			}
		}
		writeBytes (bytearr);
	}

	/// <summary>
	/// Grows buf to exactly the new total when needed, then appends; an empty array changes
	/// nothing.
	/// </summary>
	public void writeBytes (byte[] bytes) {
		int newcount = writeCount + bytes.Length;
		if (newcount > buf.Length) {
			byte[] newbuf = new byte[newcount];
			buf.CopyTo (newbuf, 0);
			this.buf = newbuf;
		}

		Array.Copy (bytes, 0, buf, writeCount, bytes.Length);
		writeCount = newcount;
	}
	
	/// <summary>
	/// Drops both buffers and resets the count, so the packet cannot be written to afterwards.
	/// </summary>
	public override void destroy () {
		writeData = null;
		buf = null;
		writeData1 = null;
		writeCount = 0;
	}
	
	/// <summary>
	/// Unsigned right shift for long: shifting once and clearing the sign bit puts a zero on top
	/// before the other pos-1 shifts, so -1 shifted by 56 gives 0xFF.
	/// </summary>
	public static long rightMoves (long value, int pos) {
		if (pos != 0) {
			//如果为负数，右移补1
			long mask = 0x7fffffffffffffff;
			value = value >> 1;
			value = value & mask;
			value = value >> (pos - 1);
		}
		return value;
	}
	
	/// <summary>
	/// Same for int: rightMove(-1, 8) gives 0x00FFFFFF.
	/// </summary>
	public static int rightMove(int value, int pos) {
		if (pos != 0) {
			int mask = 0x7fffffff;
			value = value >> 1;
			value = value & mask;
			value = value >> (pos - 1);
		}
		return value;
	}

	/// <summary>
	/// Sends synchronously through HttpMessage; a false result and any exception are both ignored.
	/// </summary>
	public static void writePacket (string url, byte[] message) {
		try {
			if (!HttpMessage.Instance.sendHttp (url, message)) {
			}
		} catch (Exception e) {
		}	
	}
	
	/// <summary>
	/// The third argument only selects this overload; the send is wrapped in HttpSendThreadRun and
	/// queued on ThreadPoolManager.
	/// </summary>
	public static void writePacket (string url, byte[] message, bool isThread) {
		try {
			HttpSendThreadRun httpsend = new HttpSendThreadRun(url, message);
            ThreadPoolManager.addThreadPool(httpsend);
		} catch (Exception e) {
		}	
	}

    /// <summary>
    /// Sends over the socket connection; the log line runs only if the call did not throw, and
    /// exceptions are ignored.
    /// </summary>
    public static void writeSocketPacket(byte[] message)
    {
        try
        {
            SocketMessage.sendNewToServer(message);
			Log4NetUitl.unityLog("writeSocketPacket=over");
        }
        catch (Exception e)
        {
        }
    }
}
