/*
 * Decodes a raw HTTP response into protocol packets: a header of three shorts gives size, flag and
 * packet code, PacketFactory builds the packet for that code from the remaining bytes, and process
 * runs it. Bytes the packet leaves unread are handed back to messageReceived, so one response can
 * carry several packets in a row.
 */
using System;
/// <summary>
/// HTTP发包处理类
/// </summary>
public class HttpHandler
{
    private const byte ISLONGTH=2;

    public HttpHandler()
    {
       
    }
    /// <summary>
    /// 接收HTTP信息
    /// </summary>
    /// <param name="message"></param>
    public static void messageReceived(byte[] message)
    {
        // Fewer than two bytes cannot hold even the first short, so the message is dropped.
        if (message.Length < ISLONGTH)
        {
            return;
        }
        LinkReadAndWritePacket linkReadAndWritePacket = new LinkBaseReadPacket(message);
        int packetSize = linkReadAndWritePacket.readShort();
        if (packetSize >= 65535)
        {
            return;
        }
        int flag = linkReadAndWritePacket.readShort();
        int packetCode = linkReadAndWritePacket.readShort();

        Log4NetUitl.unityLog("接收到协议=="+packetCode, null);

        LinkReadAndWritePacket packet = PacketFactory.getPacket(packetCode, linkReadAndWritePacket.getByteData());
        
        try
        {
            
            packet.process();
            while (true)
            {
                byte[] newPacket = packet.getByteData();
                Log4NetUitl.unityLog("=查看多包长度=" + newPacket.Length, null);
                if (newPacket == null || newPacket.Length < ISLONGTH)
                    break;

                packet.destroy();
                packet = null;
                messageReceived(newPacket);
            }
        }
        catch (Exception )
        {
            return;
        }
        finally
        {
            if (packet != null)
                packet.destroy();
            packet = null;
        }
    }
}
