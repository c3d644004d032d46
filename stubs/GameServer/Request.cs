// Stand-in for the game's login/game server: one request as received.
using System;

namespace GameServer
{
    /// <summary>
    /// A request the stand-in received: its channel ("http" or "tcp"), opcode, and the body after the
    /// opcode (it starts with the pwdkey UTF).
    /// </summary>
    public class Request
    {
        public Request(string channel, short opcode, byte[] body)
        {
            Channel = channel;
            Opcode = opcode;
            Body = body;
        }

        public string Channel { get; private set; }

        public short Opcode { get; private set; }

        public byte[] Body { get; private set; }

        /// <summary>
        /// A reader at the start of the body (the pwdkey UTF comes first).
        /// </summary>
        public PacketReader Reader()
        {
            return new PacketReader(Body);
        }

        /// <summary>
        /// A reader placed after the pwdkey, at the packet's own fields.
        /// </summary>
        public PacketReader Fields()
        {
            PacketReader reader = new PacketReader(Body);
            reader.ReadUTF();
            return reader;
        }

        /// <summary>
        /// The session key the client sent (empty before login).
        /// </summary>
        public string Pwdkey
        {
            get { return new PacketReader(Body).ReadUTF(); }
        }

        public override string ToString()
        {
            return Channel + " " + Opcode + " " + Hex.Of(Body, int.MaxValue);
        }
    }

    internal static class Hex
    {
        public static string Of(byte[] bytes, int max)
        {
            int shown = Math.Min(bytes.Length, max);
            char[] chars = new char[shown * 2];
            const string digits = "0123456789abcdef";
            for (int i = 0; i < shown; i++)
            {
                chars[i * 2] = digits[bytes[i] >> 4];
                chars[i * 2 + 1] = digits[bytes[i] & 0xF];
            }
            string text = new string(chars);
            if (shown < bytes.Length)
            {
                text += "... (" + bytes.Length + " bytes)";
            }
            return text;
        }

        public static byte[] Parse(string text)
        {
            string digits = text.Replace("-", string.Empty).Replace("_", string.Empty);
            if (digits.Length % 2 != 0)
            {
                throw new FormatException("odd number of hex digits: " + text);
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
