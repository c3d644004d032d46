/*
 * Keeps one shared TCP connection to the server and a background thread that reads it.
 * sendNewToServer connects on first use, which also starts socketHandle. The thread splits the
 * byte stream into messages by a two-byte size prefix and passes each one to
 * SocketHandler.messageReceived, which dispatches by protocol id. OpenSocket and CloseSocket count
 * users, and the connection closes once that count reaches zero.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;

public class SocketHandler
{
	private const byte ISLONGTH = 2;

	public SocketHandler(){

	}

	public static void messageReceived(byte[] message)
	{
		// Data shorter than the six-byte header is dropped.
		if (message.Length < ISLONGTH * 3) 
		{
			return;
		}

		LinkReadAndWritePacket packetRead = new LinkBaseReadPacket(message);
		// The header is three shorts in order: length, response code and protocol id. Only the
		// protocol id picks the packet, through PacketFactory.
		int pretcolLength = packetRead.readShort();
		if(pretcolLength >= ushort.MaxValue) {
			return;
		}
		int responseCode = packetRead.readShort();
		int iPretcol = packetRead.readShort();
		Log4NetUitl.unityLog("Socket接收到协议=="+iPretcol);
		LinkReadAndWritePacket packetWrite = PacketFactory.getPacket(iPretcol, packetRead.getByteData());
		try{
			// After process, getByteData is polled repeatedly, and any result of at least two
			// bytes is parsed recursively as another message. Any exception abandons the rest, and
			// destroy runs in finally.
			packetWrite.process();
			byte[] writeData = packetWrite.getByteData();
			while(writeData != null && writeData.Length >= ISLONGTH)
			{
				messageReceived(writeData);
				writeData = packetWrite.getByteData();
			}
		}catch(Exception e){
			return;
		}finally{
			packetWrite.destroy();
			packetWrite = null;
		}
		
	}
}
public class SocketMessage
{
    private static Socket clientSocket = null;
    /// <summary>
    /// Shared receive buffer. Each Receive call yields at most 50000 bytes.
    /// </summary>
    private static byte[] result = new byte[50000];
	//循环读取的标志
	private static bool isThread = false;

	static Thread readThread = null;

	/// <summary>
	/// Number of OpenSocket calls not yet matched by CloseSocket; closeReceiveThread returns early
	/// while it is above zero.
	/// </summary>
	private static int intSocketUsedCount = 0;

    private static void loadSocketStart()
    {
		IPAddress ip = IPAddress.Parse(Player.SocketIP);
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try
        {
			// Port 9899 is fixed. On any failure the socket is closed and cleared, so the next
			// send tries to connect again.
			clientSocket.Connect(new IPEndPoint( ip ,9899)); //配置服务器IP与端口
			receiveNewsToHandle();
        }
        catch
        {
            Console.WriteLine("连接服务器失败，请按回车键退出！");
            clientSocket.Close();
            clientSocket = null;
        }
    }
    
    // <summary>
    // 发送消息
    // </summary>
    // <param name="sendStr"></param>
    public static void sendNewToServer(byte[] sendArray)
    {
		if(clientSocket == null)
		{
			loadSocketStart();
		}
		if(clientSocket == null)
		{
			return;
		}
		MemoryStream ms = new MemoryStream();
    	sendArray = addSendData(sendArray);
    	Log4NetUitl.unityLog("sendArray"+sendArray.Length);
    	clientSocket.Send(sendArray); 
    }

	public static void receiveNewsToHandle()
	{
		Global.IsOpenSocket = true;
		// 不让游戏休眠
		ScreenSleepUtil.ScreenNotSleep();
		isThread = true;
		readThread = new Thread(new ThreadStart(socketHandle));
		readThread.Name = "SocketThread";
		readThread.Start();
	}

    /// <summary>
    /// 读取socket数据
    /// </summary>
    private static void socketHandle()
    {
        // Bytes of a message that a read has only begun.
        byte[] pending = new byte[0];
        while (isThread)
        {
            Socket socket = clientSocket;
            if (socket == null)
            {
                break;
            }
            int iLength;
            try
            {
                // Receive blocks. Closing the socket elsewhere ends it with an exception that
                // stops the loop, and a zero-length read after the peer closes also stops it.
                iLength = socket.Receive(result);
            }
            catch (SocketException)
            {
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            if (iLength == 0)
            {
                break;
            }
            byte[] temp = new byte[pending.Length + iLength];
            Array.Copy(pending, 0, temp, 0, pending.Length);
            Array.Copy(result, 0, temp, pending.Length, iLength);
            // Each message leads with its whole size; only complete messages are parsed, one at a
            // time, and the rest waits for the next read.
            int start = 0;
            int size;
            // The big-endian size counts the message's own two bytes. For example, leftover 00 05
            // 01 plus a read of 02 03 00 04 gives seven bytes: the first five form a message,
            // while 00 04 needs four bytes and only two remain, so they wait.
            while (temp.Length - start >= 2 && (size = (temp[start] << 8) | temp[start + 1]) > 0 && size <= temp.Length - start)
            {
                byte[] message = new byte[size];
                Array.Copy(temp, start, message, 0, size);
                start += size;
                SocketHandler.messageReceived(message);			//解析结果
            }
            pending = new byte[temp.Length - start];
            Array.Copy(temp, start, pending, 0, pending.Length);
        }
    }
    
	private static void closeReceiveThread()
	{
		if(intSocketUsedCount > 0)
		{
			return;
		}
		Global.IsOpenSocket = false;
		isThread = false;
		if(clientSocket != null)
		{
			clientSocket.Close();			//关闭Socket连接
			clientSocket = null;
		}
	}
	
	public static bool checkSocket()
	{
		if(clientSocket != null && clientSocket.Connected){
			return true;
		}
		// A disconnected socket still counts as usable while the reader thread runs. Otherwise the
		// user count is reset so that closeReceiveThread does not return early.
		if(readThread == null || readThread.ThreadState != ThreadState.Running){
			intSocketUsedCount = 0;
			closeReceiveThread();
			return false;
		}
		return true;
	}
	
	public static void OpenSocket()
	{
		intSocketUsedCount ++;
	}
	
	/// <summary>
	/// isQiangZhi forces the count to zero. The count never drops below zero, and the connection
	/// closes once it falls under one.
	/// </summary>
	public static void CloseSocket(bool isQiangZhi)
	{
		intSocketUsedCount --;
		if(isQiangZhi)
		{
			intSocketUsedCount = 0;
		}
		if(intSocketUsedCount < 0)
		{
			intSocketUsedCount = 0;
		}
		if(intSocketUsedCount < 1)
		{
			closeReceiveThread();
		}
	}
    
    
    
    public static byte[] addSendData(byte[] sendArrayData)
    {
    	if(sendArrayData == null)
		{
			return null;
		}
    	if(sendArrayData.Length < 1){
			return null;
		}
		byte[] newDataArray = new byte[sendArrayData.Length + 4];
		newDataArray = writeInt(sendArrayData.Length, newDataArray);
		Array.Copy(sendArrayData, 0, newDataArray, 4, sendArrayData.Length);
		return newDataArray;
    }
    
    public static byte[] writeInt(int v, byte[] newDataArray)
    {
		// Writes v big-endian; for example, 300 gives 00 00 01 2C.
		newDataArray[0] = (byte)((rightMove(v, 24)) & 0xff);  
		newDataArray[1] = (byte)((rightMove(v, 16)) & 0xff);  
		newDataArray[2] = (byte)((rightMove(v, 8)) & 0xff);  
		newDataArray[3] = (byte)((rightMove(v, 0)) & 0xff);  
		return newDataArray;
    }
    
    /// <summary>
    /// Logical right shift: shifting by one and masking clears the sign bit, so zeros shift in for
    /// negative values. For example, rightMove(-1, 24) gives 255.
    /// </summary>
    public static int rightMove(int value, int pos) {
		if (pos != 0){
			int mask = 0x7fffffff;
			value >>= 1;
			value &= mask;
			value >>= (pos-1);
		}
		return value;
	}
}
