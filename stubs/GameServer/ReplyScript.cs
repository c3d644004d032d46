// Stand-in for the game's login/game server: the reply script, parsed into ready-made frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// One reply frame of the script: its code and the full frame bytes (size, flag, code, body).
    /// </summary>
    public class ReplyFrame
    {
        public ReplyFrame(short code, byte[] bytes)
        {
            Code = code;
            Bytes = bytes;
        }

        public short Code { get; private set; }

        public byte[] Bytes { get; private set; }
    }

    /// <summary>
    /// A reply script: one reply frame a line, <c>REQUEST_OPCODE REPLY_OPCODE FIELD...</c>.
    /// Fields: b: byte, z: bool, h: short, i: int, l: long, f: float, d: double, s: UTF string
    /// (s:"two words" with \" and \\ escapes inside quotes; s: alone is the empty string), x: raw hex.
    /// A line starting with # is a comment, and so is everything from a token starting with #.
    /// Several lines for one request opcode are sent together, in script order.
    /// <c>REQUEST_OPCODE drop</c> fails the request as a broken server does: HTTP 500 with no body; on the socket, the connection closed.
    /// </summary>
    public class ReplyScript
    {
        private readonly Dictionary<short, List<ReplyFrame>> replies = new Dictionary<short, List<ReplyFrame>>();
        private readonly HashSet<short> drops = new HashSet<short>();

        public static ReplyScript Parse(string text)
        {
            ReplyScript script = new ReplyScript();
            string[] lines = (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                try
                {
                    script.ParseLine(lines[n]);
                }
                catch (Exception e)
                {
                    throw new FormatException("reply script line " + (n + 1) + ": " + e.Message + " in: " + lines[n].Trim(), e);
                }
            }
            return script;
        }

        /// <summary>
        /// The frames scripted for a request opcode (empty when there are none).
        /// </summary>
        public List<ReplyFrame> For(short requestOpcode)
        {
            List<ReplyFrame> frames;
            if (replies.TryGetValue(requestOpcode, out frames))
            {
                return frames;
            }
            return new List<ReplyFrame>();
        }

        /// <summary>
        /// Whether the script drops this request opcode (a "drop" line).
        /// </summary>
        public bool Drops(short requestOpcode)
        {
            return drops.Contains(requestOpcode);
        }

        public IEnumerable<short> RequestOpcodes
        {
            get { return replies.Keys; }
        }

        private void ParseLine(string line)
        {
            string trimmed = line.Trim();
            if (trimmed.Length == 0 || trimmed.StartsWith("#"))
            {
                return;
            }
            List<string> tokens = Tokenize(trimmed);
            if (tokens.Count == 0)
            {
                return;
            }
            if (tokens.Count < 2)
            {
                throw new FormatException("a line needs REQUEST_OPCODE REPLY_OPCODE");
            }
            short request = ParseShort(tokens[0]);
            if (tokens.Count == 2 && tokens[1] == "drop")
            {
                drops.Add(request);
                return;
            }
            short reply = ParseShort(tokens[1]);
            PacketWriter body = new PacketWriter();
            for (int i = 2; i < tokens.Count; i++)
            {
                WriteField(body, tokens[i]);
            }
            List<ReplyFrame> frames;
            if (!replies.TryGetValue(request, out frames))
            {
                frames = new List<ReplyFrame>();
                replies.Add(request, frames);
            }
            frames.Add(new ReplyFrame(reply, PacketWriter.Frame(reply, body.ToArray())));
        }

        /// <summary>
        /// Splits at whitespace; a token starting s:" runs to the closing quote (spaces kept).
        /// A token starting with # ends the line.
        /// </summary>
        private static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i]))
                {
                    i++;
                    continue;
                }
                if (line[i] == '#')
                {
                    break;
                }
                if (string.CompareOrdinal(line, i, "s:\"", 0, 3) == 0)
                {
                    StringBuilder text = new StringBuilder();
                    int j = i + 3;
                    bool closed = false;
                    while (j < line.Length)
                    {
                        char c = line[j];
                        if (c == '\\' && j + 1 < line.Length)
                        {
                            char next = line[j + 1];
                            text.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
                            j += 2;
                            continue;
                        }
                        if (c == '"')
                        {
                            closed = true;
                            j++;
                            break;
                        }
                        text.Append(c);
                        j++;
                    }
                    if (!closed)
                    {
                        throw new FormatException("unclosed quote");
                    }
                    // A marker keeps quoted text apart from the plain s: form.
                    tokens.Add("\"" + text.ToString());
                    i = j;
                    continue;
                }
                int start = i;
                while (i < line.Length && !char.IsWhiteSpace(line[i]))
                {
                    i++;
                }
                tokens.Add(line.Substring(start, i - start));
            }
            return tokens;
        }

        private static void WriteField(PacketWriter body, string token)
        {
            if (token.StartsWith("\""))
            {
                body.WriteUTF(token.Substring(1));
                return;
            }
            int colon = token.IndexOf(':');
            if (colon != 1)
            {
                throw new FormatException("field '" + token + "' is not TYPE:VALUE");
            }
            string value = token.Substring(2);
            switch (token[0])
            {
                case 'b':
                    body.WriteByte((int)ParseInteger(value, -128, 255));
                    break;
                case 'z':
                    body.WriteBool(ParseBool(value));
                    break;
                case 'h':
                    body.WriteShort((int)ParseInteger(value, short.MinValue, ushort.MaxValue));
                    break;
                case 'i':
                    body.WriteInt((int)ParseInteger(value, int.MinValue, uint.MaxValue));
                    break;
                case 'l':
                    body.WriteLong(long.Parse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture));
                    break;
                case 'f':
                    body.WriteFloat(float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture));
                    break;
                case 'd':
                    body.WriteDouble(double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture));
                    break;
                case 's':
                    body.WriteUTF(value);
                    break;
                case 'x':
                    body.WriteBytes(Hex.Parse(value));
                    break;
                default:
                    throw new FormatException("unknown field type '" + token[0] + "' in '" + token + "'");
            }
        }

        private static short ParseShort(string text)
        {
            return (short)ParseInteger(text, short.MinValue, short.MaxValue);
        }

        private static long ParseInteger(string text, long min, long max)
        {
            long value = long.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
            if (value < min || value > max)
            {
                throw new FormatException(text + " is out of range " + min + ".." + max);
            }
            return value;
        }

        private static bool ParseBool(string text)
        {
            switch (text.ToLowerInvariant())
            {
                case "true":
                case "1":
                    return true;
                case "false":
                case "0":
                    return false;
                default:
                    throw new FormatException("'" + text + "' is not a bool (true/false/1/0)");
            }
        }
    }
}
