/*
 * Collects bytes written one at a time into an in-memory stream. GetAllBytes rewinds the stream
 * and copies its whole content into a new array.
 */
using System.IO;

public class ByteArray
{
    MemoryStream stream;
    BinaryWriter writer;

    public ByteArray()
    {
        stream = new MemoryStream();
        writer = new BinaryWriter(stream);
    }

    public void writeByte(byte value)
    {
        this.writer.Write(value);
    }
    public byte[] GetAllBytes()
    {
        byte[] bytes = new byte[stream.Length];
        stream.Position = 0;
        stream.Read(bytes, 0, bytes.Length);
        return bytes;
    }
}
