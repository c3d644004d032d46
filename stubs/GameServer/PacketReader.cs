// Stand-in for the game's login/game server: reads request fields in the client's wire encoding.
using System;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// Reads back what the client's LinkWriteOnlyPacket wrote: big-endian numbers, bool as one byte,
    /// strings as an unsigned 16-bit length plus Java-style modified UTF-8.
    /// </summary>
    public class PacketReader
    {
        private readonly byte[] data;
        private int position;

        public PacketReader(byte[] data)
        {
            this.data = data ?? new byte[0];
        }

        public int Position
        {
            get { return position; }
        }

        public int Remaining
        {
            get { return data.Length - position; }
        }

        private void Need(int count)
        {
            if (position + count > data.Length)
            {
                throw new FormatException("read past the end of the packet (" + count + " bytes needed at " + position + " of " + data.Length + ")");
            }
        }

        public sbyte ReadByte()
        {
            Need(1);
            return (sbyte)data[position++];
        }

        public bool ReadBool()
        {
            Need(1);
            return data[position++] == 1;
        }

        public short ReadShort()
        {
            Need(2);
            short value = (short)((data[position] << 8) | data[position + 1]);
            position += 2;
            return value;
        }

        public int ReadUnsignedShort()
        {
            return ReadShort() & 0xFFFF;
        }

        public int ReadInt()
        {
            Need(4);
            int value = (data[position] << 24) | (data[position + 1] << 16) | (data[position + 2] << 8) | data[position + 3];
            position += 4;
            return value;
        }

        public long ReadLong()
        {
            Need(8);
            long value = 0;
            for (int i = 0; i < 8; i++)
            {
                value = (value << 8) | data[position + i];
            }
            position += 8;
            return value;
        }

        public float ReadFloat()
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(ReadInt()), 0);
        }

        public double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadLong());
        }

        public string ReadUTF()
        {
            int length = ReadUnsignedShort();
            Need(length);
            StringBuilder text = new StringBuilder(length);
            int end = position + length;
            while (position < end)
            {
                int b = data[position];
                if (b < 0x80)
                {
                    text.Append((char)b);
                    position += 1;
                }
                else if ((b & 0xE0) == 0xC0 && position + 1 < end)
                {
                    text.Append((char)(((b & 0x1F) << 6) | (data[position + 1] & 0x3F)));
                    position += 2;
                }
                else if ((b & 0xF0) == 0xE0 && position + 2 < end)
                {
                    text.Append((char)(((b & 0x0F) << 12) | ((data[position + 1] & 0x3F) << 6) | (data[position + 2] & 0x3F)));
                    position += 3;
                }
                else
                {
                    throw new FormatException("bad modified UTF-8 byte " + b.ToString("x2") + " at " + position);
                }
            }
            return text.ToString();
        }

        public byte[] ReadBytes(int count)
        {
            Need(count);
            byte[] result = new byte[count];
            Array.Copy(data, position, result, 0, count);
            position += count;
            return result;
        }

        /// <summary>
        /// Everything not read yet (raw image or voice bytes at the end of a body).
        /// </summary>
        public byte[] ReadRest()
        {
            return ReadBytes(Remaining);
        }
    }
}
