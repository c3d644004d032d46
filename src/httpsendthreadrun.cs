/*
 * Sends a byte array as an HTTP POST and routes the reply back through ThreadQueueManager. runs is
 * the thread entry point; it ignores its state argument and calls sendHttp. sendHttp writes the
 * body, reads the whole response, queues it as an HttpSendThreadQueue and also returns it.
 */
using System;
using System.Net;
using System.IO;
using UnityEngine;

/**
   * 客户端发送HTTP请求线程 
   * @project_name 蝙蝠侠
   * @version 1.0
   * @date 2013/10/24
   * @see java.Thread.packet.HttpSocketSendThread.java
   */
public class HttpSendThreadRun : IThreadRun
{
    private string url;
    private byte[] message;

    public HttpSendThreadRun(string url, byte[] message)
    {
        this.url = url;
        this.message = message;
    }

    public void runs(System.Object stateInfo)
    {
        HttpSendThreadRun.sendHttp(url, message);
        return;
    }
	

	/**
     * 发送HTTP请求
     */
	public static byte[] sendHttp(string url,byte[] message)
    {
        
        try
        {

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must equal the bytes written below. A null message fails here, and the
            // catch turns that into a null return.
            request.ContentLength = message.Length;

            //Get the RequestStream object from the request.
            Stream requestStream = request.GetRequestStream();
            //Write the data to the request stream.
            requestStream.Write(message, 0, message.Length);
            requestStream.Close();

            WebResponse response = request.GetResponse();
             
            Stream resultStream = response.GetResponseStream();

            MemoryStream memoryStream = new MemoryStream();
			int count;
            byte[] buffer = new byte[1024]; ;

            // Copies the response in 1024-byte chunks until Read returns 0; an empty reply yields
            // a zero-length array, which is still queued.
            while ((count = resultStream.Read(buffer, 0, 1024)) > 0)
            {
                memoryStream.Write(buffer, 0, count);
            }
            // Closing the response frees its connection for the next request to the server.
            response.Close();
			// Rewinding to 0 is needed, or the Read below would start at the end and copy nothing.
			memoryStream.Position = 0;
            byte[] resultBytes = new byte[memoryStream.Length];

            memoryStream.Read(resultBytes, 0, resultBytes.Length);

            HttpSendThreadQueue httpQueue = new HttpSendThreadQueue(resultBytes);
            ThreadQueueManager.addHandleQueue(httpQueue);

            return resultBytes;
            
        }
        catch (Exception e)
        {
            // Any failure returns null and queues nothing.
            return null;
        }
    }
}
