// Stand-in for the game's login/game server: writes values in the client's wire encoding.
using System;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// Writes fields the way the client's LinkReadAndWritePacket reads them: big-endian numbers,
    /// floats and doubles as their IEEE bits, strings as Java-style modified UTF-8 with an unsigned
    /// 16-bit byte length.
    /// </summary>
    public class PacketWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        public int Length
        {
            get { return (int)stream.Length; }
        }

        public void WriteByte(int value)
        {
            stream.WriteByte((byte)value);
        }

        public void WriteBool(bool value)
        {
            stream.WriteByte((byte)(value ? 1 : 0));
        }

        public void WriteShort(int value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        public void WriteInt(int value)
        {
            for (int shift = 24; shift >= 0; shift -= 8)
            {
                stream.WriteByte((byte)(value >> shift));
            }
        }

        public void WriteLong(long value)
        {
            for (int shift = 56; shift >= 0; shift -= 8)
            {
                stream.WriteByte((byte)(value >> shift));
            }
        }

        public void WriteFloat(float value)
        {
            WriteInt(BitConverter.ToInt32(BitConverter.GetBytes(value), 0));
        }

        public void WriteDouble(double value)
        {
            WriteLong(BitConverter.DoubleToInt64Bits(value));
        }

        public void WriteUTF(string value)
        {
            byte[] encoded = EncodeModifiedUtf8(value ?? string.Empty);
            if (encoded.Length > 65535)
            {
                throw new ArgumentException("string longer than 65535 encoded bytes");
            }
            WriteShort(encoded.Length);
            WriteBytes(encoded);
        }

        public void WriteBytes(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }

        /// <summary>
        /// U+0001..U+007F take one byte, U+0000 and U+0080..U+07FF two, the rest three (each UTF-16
        /// unit on its own, so a surrogate pair becomes two 3-byte groups).
        /// </summary>
        public static byte[] EncodeModifiedUtf8(string text)
        {
            MemoryStream result = new MemoryStream();
            foreach (char ch in text)
            {
                int c = ch;
                if (c >= 0x0001 && c <= 0x007F)
                {
                    result.WriteByte((byte)c);
                }
                else if (c <= 0x07FF)
                {
                    result.WriteByte((byte)(0xC0 | ((c >> 6) & 0x1F)));
                    result.WriteByte((byte)(0x80 | (c & 0x3F)));
                }
                else
                {
                    result.WriteByte((byte)(0xE0 | ((c >> 12) & 0x0F)));
                    result.WriteByte((byte)(0x80 | ((c >> 6) & 0x3F)));
                    result.WriteByte((byte)(0x80 | (c & 0x3F)));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// One reply frame: short size (body length + 6), short flag 0, short code, body.
        /// </summary>
        public static byte[] Frame(short code, byte[] body)
        {
            PacketWriter frame = new PacketWriter();
            frame.WriteShort(body.Length + 6);
            frame.WriteShort(0);
            frame.WriteShort(code);
            frame.WriteBytes(body);
            return frame.ToArray();
        }
    }
}
