/*
 * Holds a received HTTP response body; execute logs its length and hands the bytes to
 * HttpHandler.messageReceived.
 */
using UnityEngine;

/**
 *   
 * @project_name 蝙蝠侠  
 */
public class HttpSendThreadQueue : IThreadQueue
{
    private byte[] message;

    public HttpSendThreadQueue(byte[] message)
    {
        this.message = message;
    }

    public void execute()
    {
        Log4NetUitl.unityLog(message.Length + "完整字节长度", null);
        HttpHandler.messageReceived(message);
    }
}
