/*
 * Base for incoming packets: it wraps a received byte array and a read cursor, and its read
 * methods decode big-endian integers and length-prefixed modified UTF-8 strings, each advancing
 * the cursor by what it consumed. Subclasses override process to read their fields in wire order
 * and then act; some queue themselves and do the rest in socketProcess. Because it derives from
 * the write-only packet, every instance also starts a write buffer holding its code and the
 * current Player.Pwdkey. Apart from readBytes, the readers do no bounds checks, so field order
 * must match the sender exactly.
 */
using System;

public abstract class LinkReadAndWritePacket :LinkWriteOnlyPacket{
	protected byte[] readData;
	/// <summary>
	/// Index of the next unread byte; starts at 0 and only moves forward.
	/// </summary>
	private int readPosition;
	protected  bool writeLog =  false;   
	protected  bool requestCrypt =  false;   
	
	public LinkReadAndWritePacket (int code, byte[] readData) :base (code) {
		this.readData = readData;
	}
	
	public  abstract void process ();
	
	/// <summary>
	/// Bytes left to read; getByteData() copies exactly this many.
	/// </summary>
	public int remaining(){
		return readData.Length - readPosition;
	}

	/// <summary>
	/// All-or-nothing: if fewer than bytes.Length bytes remain it returns 0 and leaves the cursor
	/// where it was; otherwise it fills the whole array.
	/// </summary>
	public int readBytes (byte[] bytes) {
		if (readPosition + bytes.Length > readData.Length) {
			return 0;
		}
		for (int i = 0; i < bytes.Length; i++) {
			bytes [i] = readData [readPosition++];
		}
		return bytes.Length;
	}

	/// <summary>
	/// Reinterprets the byte as signed, so 0xFF comes back as -1, which is how status bytes such as
	/// -1 arrive.
	/// </summary>
	public sbyte readByte(){
		return (sbyte) readData[readPosition ++];
	}
	
	/// <summary>
	/// Reads four bytes as an int and reuses its bit pattern as a float; GetBytes and ToSingle use
	/// the same byte order, so the bits are kept.
	/// </summary>
	public float readFloat () {
		return BitConverter.ToSingle (BitConverter.GetBytes (readInt ()), 0);
	}

	/// <summary>
	/// Only the byte value 1 is true; 0 and any other value read as false.
	/// </summary>
	public bool readBoolean () {
		return readData [readPosition ++] == 1 ? true : false ;
	}

	/// <summary>
	/// Big-endian: bytes 0x01 0x02 give 258; a first byte of 0x80 or more gives a negative short
	/// through the cast.
	/// </summary>
	public short readShort () {
        return (short)((readData[readPosition++] << 8) | (readData[readPosition++] & 0xff));
	}

	/// <summary>
	/// Moves the cursor first, then assembles the four saved positions high byte first: 00 00 01 02
	/// gives 258.
	/// </summary>
	public int readInt () {
		int pos = readPosition;
		readPosition += 4;
        return  (readData[pos + 3] & 0xff)
              | (readData[pos + 2] & 0xff) << 8
              | (readData[pos + 1] & 0xff) << 16
              | (readData[pos + 0] & 0xff) << 24;
	}

	/// <summary>
	/// Big-endian 64-bit read; the first byte lands in the top bits and so carries the sign.
	/// </summary>
	public long readLong () {
		int pos = readPosition;
		readPosition += 8;
		return ((long)readData [pos + 0] <<56)
				+ ((long)(readData [pos + 1] & 0xff) << 48)
				+ ((long)(readData [pos + 2] & 0xff) << 40)
				+ ((long)(readData [pos + 3] & 0xff) << 32)
				+ ((long)(readData [pos + 4] & 0xff) << 24)
				+ ((readData[pos + 5] & 0xff) << 16)
				+ ((readData[pos + 6] & 0xff) << 8)
				+ ((readData[pos + 7] & 0xff) << 0) ;
	}

	/// <summary>
	/// Same bit-pattern reuse as readFloat, on eight bytes.
	/// </summary>
	public double readDouble () {
		return BitConverter.ToDouble (BitConverter.GetBytes (readLong ()), 0);
	}

	/// <summary>
	/// Two bytes big-endian without sign, range 0 to 65535; readUTF takes its length prefix from
	/// here.
	/// </summary>
	public int readUnsignedShort () {
		return ((readData [readPosition ++] & 0xff) << 8) + (readData [readPosition ++] & 0xff);
	}

	public short readUnsignedByte () {
		return (short) (readData [readPosition ++] & 0xff);
	}

	/// <summary>
	/// Four bytes big-endian as a non-negative long: the 0xFFFFFFFF mask undoes the sign extension
	/// when the first byte is 0x80 or more.
	/// </summary>
	public long readUnsignedInt () {
		return (((readData[readPosition ++] << 24) + (readData[readPosition ++] << 16) + (readData[readPosition ++] << 8) + (readData[readPosition++])) & 0xFFFFFFFFL);
	}

	/// <summary>
	/// Reads a two-byte length, then decodes that many bytes of modified UTF-8 into chars. The
	/// cursor moves past the body only on success; on a malformed sequence it returns null with the
	/// cursor left just after the length prefix.
	/// </summary>
	public string readUTF () {
		int length = readUnsignedShort ();
		byte[] data = new byte[length];
		char[] buf = new char[length];
		int b = 0;
		int b2 = 0;
		int b3 = 0;
		int index = 0;
		int count = 0;
		// Array.Copy throws if the declared length runs past the end of readData.
		Array.Copy (readData, readPosition, data, 0, length);
		// Fast path: copies leading ASCII bytes one to one until the first byte above 0x7F.
		while (index < length) {
			b = data [index] & 0xff;
			if (b > 0x7F) {
				break;
			}
			index++;
			buf [count++] = (char)b;
		}
		while (index < length) {
			b = data [index] & 0xff;
			// The high nibble picks the sequence length: 0-7 one byte, 12-13 two bytes (110xxxxx),
			// 14 three bytes (1110xxxx); 8-11 and 15 are not accepted as lead bytes and give null.
			switch (b >> 4) {
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
				index++;
				buf [count++] = (char)b;
			    break;
			case 12:
			case 13:
				index += 2;
				// Rejects a sequence cut off by the end of the declared length.
				if (index > length) {
					return null;
				}
				b2 = data [index - 1];
				// The continuation byte must have the form 10xxxxxx.
				if ((b2 & 0xC0) != 0x80) {
					return null;
				}
				// Example: C3 A9 gives (0x03 << 6) | 0x29 = 0xE9.
				buf [count++] = (char)(((b & 0x1F) << 6) | (b2 & 0x3F));
				break;
			case 14:
				index += 3;
				if (index > length) {
					return null;
				}
				b2 = data [index - 2];
				b3 = data [index - 1];
				if (((b2 & 0xC0) != 0x80) || ((b3 & 0xC0) != 0x80)) {
					return null;
				}
				// Example: E4 B8 AD gives (4 << 12) | (0x38 << 6) | 0x2D = 0x4E2D.
				buf [count++] = (char) (((b & 0x0F) << 12) | ((b2 & 0x3F) << 6) | ((b3 & 0x3F) << 0));
			break;
			default:
			return null;
			}
		}
		// buf was sized to length chars, enough because each char takes at least one byte; count
		// is the real number decoded.
		readPosition += length;
		return new string (buf, 0, count);
	}

	/// <summary>
	/// Replaces the source array but keeps the cursor where it is.
	/// </summary>
	public void setReadData (byte[] data) {
		this.readData = data;
	}

	public int getReadLength () {
		return readData == null ? 0 : readData.Length;
	}

	/// <summary>
	/// Overrides the base destroy without calling it, so only the read array is dropped and the
	/// write buffer fields stay as they are.
	/// </summary>
	public override void destroy () {
		readData = null;
	}

    public bool isWriteLog()
	{
        return writeLog;
    }

    public bool isRequestCrypt()
	{
        return requestCrypt;
    }

    public string getActionDetail()
	{
        return string.Empty;
    }

	/// <summary>
	/// Same value as readUnsignedInt: the first byte is cast to long before shifting, so the result
	/// is non-negative.
	/// </summary>
	public long readUnInt()
	{
		int pos = readPosition;
		readPosition += 4;
		return ((long)(readData[pos + 0] & 0xFF) << 24)
				+ ((readData[pos + 1] & 0xFF) << 16)
				+ ((readData[pos + 2] & 0xFF) << 8)
				+ ((readData[pos + 3] & 0xFF) << 0);
	}

	/// <summary>
	/// Takes every unread byte, stores the copy in writeData (replacing anything flushed there) and
	/// moves the cursor to the end.
	/// </summary>
	public byte[] getByteData()
	{
		writeData = null;

		int length = readData.Length - readPosition;
		writeData = new byte[length];
		Array.Copy(readData, readPosition, writeData, 0, length);
		readPosition += length;
		
		return writeData;
	}
	
	/// <summary>
	/// Same with a fixed count; Array.Copy throws if fewer than lengths bytes remain, before the
	/// cursor moves.
	/// </summary>
	public byte[] getByteData(int lengths)
	{
		writeData = null;
		
		writeData = new byte[lengths];
		Array.Copy(readData, readPosition, writeData, 0, lengths);
		readPosition += lengths;
		
		return writeData;
	}

    /// <summary>
    /// Empty hook that the ladder packets override for the work done after process has queued them.
    /// </summary>
    public virtual void socketProcess()
    {
    }

	/// <summary>
	/// 同步设置客户端加密密钥
	/// </summary>
	/// <param name="dataByteArray"></param>
    public static void setNewPwdKey(byte[] dataByteArray)
    {
        // A code-0 reader over the raw bytes, used here only to parse them.
        LinkBaseReadPacket reader = new LinkBaseReadPacket(dataByteArray);
        // Reads the packet code and one UTF string; everything after them is then copied as the
        // new body.
        short packetcode = reader.readShort();
        string pass = reader.readUTF();
		// The new packet's constructor writes that code and the current Player.Pwdkey first, so
		// the copied body follows a fresh header.
		LinkWriteOnlyPacket writer = new LinkWriteOnlyPacket (packetcode);
        byte[] data = new byte[reader.readData.Length - reader.readPosition];
        Array.Copy(reader.readData, reader.readPosition, data, 0, data.Length);
        writer.writeBytes(data);
		// Sent over HTTP to Player.Ip; writePacket swallows any failure.
		LinkWriteOnlyPacket.writePacket (Player.Ip, writer.getWriteData ());
    }
}
