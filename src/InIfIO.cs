using System;
using System.Text;

/**
 * @since 2013-11-20 
 */
public class InIfIO
{
    public InIfIO()
    {

    }

    public static byte[] int2Bytes(int num)
    {
        byte[] bytes = new byte[4];
        for (int i = 0; i < 4; i++)
        {
            // The offset falls from 24 to 0, so 0x01020304 becomes {0x01, 0x02, 0x03, 0x04}.
            int offset = (4 - (i + 1)) * 8;
            bytes[i] = (byte)((num >> offset) & 0xff);
        }
        return bytes;
    }
    /// <summary>
    /// Reads only the first four bytes, shifting the total left by 8 before adding each one; an
    /// array shorter than four throws.
    /// </summary>
    public static int bytes2Int(byte[] byteNum)
    {
        int num = 0;
        for (int ix = 0; ix < 4; ++ix)
        {
            num <<= 8;
            num |= (byteNum[ix] & 0xff);
        }
        return num;
    }

    /// <summary>
    /// Keeps the low 8 bits, so 300 gives 44.
    /// </summary>
    public static byte int2OneByte(int num)
    {
        return (byte)(num & 0xff);
    }
    public static int oneByte2Int(byte byteNum)
    {
        return (int)(byteNum & 0xff);
    }

    /// <summary>
    /// Same scheme with eight bytes: the first byte takes bits 56 to 63.
    /// </summary>
    public static byte[] long2Bytes(long num)
    {
        byte[] bytes = new byte[8];
        for (int i = 0; i < 8; i++)
        {
            int offset = (8 - (i + 1)) * 8;
            bytes[i] = (byte)((num >> offset) & 0xff);
        }
        return bytes;
    }
    public static long bytes2Long(byte[] byteNum)
    {
        long num = 0;
        for (int ix = 0; ix < 8; ++ix)
        {
            num <<= 8;
            num |= (byteNum[ix] & 0xff);
        }
        return num;
    }


    /*////////////////////////////////////////////////////////////////////////
     * Inline conversion functions                                            
     */
    //Int16转字节
    public static byte[] GetByteInt16(int num) 
    {
        byte[] bytes = new byte[0];
        // The cast to short drops the high bits, so 70000 becomes 4464.
        bytes = BitConverter.GetBytes((short)num);
        return bytes;   
    }
    //字节转Int16
    public static int GetInt16(byte[] Byte16Num)
    {
        // The result is sign-extended, so the bytes 0xFF 0xFF read back as -1 rather than 65535.
        int num = BitConverter.ToInt16(Byte16Num, 0);
        return num;   
    }

    //Int32转字节
    public static byte[] GetByteInt32(int num)
    {
        byte[] bytes = new byte[0];
        bytes = BitConverter.GetBytes(num);
        return bytes;
    }
    //字节转Int32
    public static int GetInt32(byte[] Byte32Num)
    {
        int num = BitConverter.ToInt32(Byte32Num, 0);
        return num;
    }
    //Int64转字节
    public static byte[] GetByteInt64(long num)
    {
        byte[] bytes = new byte[0];
        bytes = BitConverter.GetBytes(num);
        return bytes;
    }
    //字节转Int64
    public static long GetInt64(byte[] Byte64Num)
    {
        long num = BitConverter.ToInt64(Byte64Num, 0);
        return num;
    }
    //Double转字节
    public static byte[] GetByteDouble64(double num)
    {
        byte[] bytes = new byte[0];
        bytes = BitConverter.GetBytes(num);
        return bytes;
    }
    //字节转Double
    public static double GetIntDouble64(byte[] Byte64DouNum)
    {
        double num = BitConverter.ToDouble(Byte64DouNum, 0);
        return num;
    }
    //String转字节
    public static byte[] GetByteString(string num)
    {
        byte[] bytes = new byte[0];
        bytes = Encoding.UTF8.GetBytes(num);
        return bytes;
    }
    //字节转String
    public static string GetString(byte[] GetByteString) 
    {
        string iftestt = Encoding.UTF8.GetString(GetByteString);
        return iftestt;
    }

}
