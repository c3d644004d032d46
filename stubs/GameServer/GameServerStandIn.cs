// Stand-in for the game's login/game server: answers HTTP and TCP requests from a reply script.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Listens on 127.0.0.1: HTTP on httpPort (any path; the body is short opcode, UTF pwdkey,
    /// fields) and TCP on socketPort (client frames: int32 big-endian length + the same payload).
    /// Each request gets the frames its opcode has in the reply script, all in one HTTP response or
    /// one socket send. A recharge order (1203) is always answered unpaid, and a scripted recharge
    /// result (1206) under any request leaves unpaid, unless the hosting code calls SetRechargePaid(true).
    /// </summary>
    public class GameServerStandIn
    {
        public const short RechargeOrderRequest = 1203;
        public const short RechargeOrderReply = 1204;
        public const short RechargeResultReply = 1206;

        private const int MaxShownBodyBytes = 512;

        private readonly int httpPort;
        private readonly int socketPort;
        private readonly object requestLock = new object();
        private readonly List<Request> requests = new List<Request>();
        private readonly object clientLock = new object();
        private readonly List<Socket> clients = new List<Socket>();
        private readonly object startLock = new object();

        private volatile ReplyScript script;
        private volatile bool rechargePaid;
        private volatile bool running;
        private HttpListener httpListener;
        private TcpListener tcpListener;
        private Thread httpThread;
        private Thread tcpThread;

        public GameServerStandIn(int httpPort, string scriptText, int socketPort = 9899)
        {
            this.httpPort = httpPort;
            this.socketPort = socketPort;
            script = ReplyScript.Parse(scriptText);
            Log = Console.Out;
        }

        /// <summary>
        /// Where the request lines go (standard output unless set otherwise; null for none).
        /// </summary>
        public TextWriter Log { get; set; }

        /// <summary>
        /// The folder whose files GET and HEAD requests fetch by path (the game's resource files
        /// made for a run); null answers them 404.
        /// </summary>
        public string FilesFolder { get; set; }

        public int HttpPort
        {
            get { return httpPort; }
        }

        public int SocketPort
        {
            get { return socketPort; }
        }

        public bool IsRunning
        {
            get { return running; }
        }

        public void Start()
        {
            lock (startLock)
            {
                if (running)
                {
                    return;
                }
                HttpListener http = new HttpListener();
                http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
                http.Start();

                TcpListener tcp = new TcpListener(IPAddress.Loopback, socketPort);
                tcp.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                try
                {
                    tcp.Start();
                }
                catch
                {
                    http.Close();
                    throw;
                }

                httpListener = http;
                tcpListener = tcp;
                running = true;

                httpThread = new Thread(() => HttpLoop(http));
                httpThread.IsBackground = true;
                httpThread.Name = "GameServer.http";
                httpThread.Start();

                tcpThread = new Thread(() => TcpAcceptLoop(tcp));
                tcpThread.IsBackground = true;
                tcpThread.Name = "GameServer.tcp";
                tcpThread.Start();
            }
        }

        /// <summary>
        /// Closes both listeners and every client socket. Start may be called again afterwards.
        /// </summary>
        public void Stop()
        {
            lock (startLock)
            {
                if (!running)
                {
                    return;
                }
                running = false;
                try
                {
                    httpListener.Close();
                }
                catch (Exception)
                {
                }
                try
                {
                    tcpListener.Stop();
                }
                catch (Exception)
                {
                }
                lock (clientLock)
                {
                    foreach (Socket client in clients)
                    {
                        CloseQuietly(client);
                    }
                    clients.Clear();
                }
                if (httpThread != null)
                {
                    httpThread.Join(2000);
                }
                if (tcpThread != null)
                {
                    tcpThread.Join(2000);
                }
                httpListener = null;
                tcpListener = null;
                httpThread = null;
                tcpThread = null;
            }
        }

        /// <summary>
        /// Replaces the reply script; requests after this call are answered from the new one.
        /// </summary>
        public void LoadScript(string scriptText)
        {
            script = ReplyScript.Parse(scriptText);
        }

        /// <summary>
        /// Whether recharge orders are answered paid (state 1) instead of unpaid (state -2), and
        /// scripted recharge results (1206) may leave paid.
        /// </summary>
        public void SetRechargePaid(bool paid)
        {
            rechargePaid = paid;
        }

        /// <summary>
        /// A snapshot of the requests received so far, in arrival order.
        /// </summary>
        public List<Request> Requests
        {
            get
            {
                lock (requestLock)
                {
                    return new List<Request>(requests);
                }
            }
        }

        public void ClearRequests()
        {
            lock (requestLock)
            {
                requests.Clear();
            }
        }

        /// <summary>
        /// True once a request with this opcode has arrived (earlier ones count), false if none
        /// arrives within the timeout.
        /// </summary>
        public bool WaitFor(short opcode, int timeoutMs)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (requestLock)
            {
                while (true)
                {
                    foreach (Request request in requests)
                    {
                        if (request.Opcode == opcode)
                        {
                            return true;
                        }
                    }
                    int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                    {
                        return false;
                    }
                    Monitor.Wait(requestLock, left);
                }
            }
        }

        /// <summary>
        /// Records a request payload (short opcode + body) and builds the reply bytes for it; null
        /// when the script drops it.
        /// </summary>
        private byte[] Handle(string channel, byte[] payload)
        {
            short opcode = -1;
            byte[] body = new byte[0];
            if (payload.Length >= 2)
            {
                opcode = (short)((payload[0] << 8) | payload[1]);
                body = new byte[payload.Length - 2];
                Array.Copy(payload, 2, body, 0, body.Length);
            }
            Request request = new Request(channel, opcode, body);
            lock (requestLock)
            {
                requests.Add(request);
                Monitor.PulseAll(requestLock);
            }

            if (script.Drops(opcode))
            {
                WriteLog(channel + " " + opcode + " " + Hex.Of(body, MaxShownBodyBytes) + " -> (dropped)");
                return null;
            }
            List<ReplyFrame> frames = opcode == RechargeOrderRequest ? RechargeReplies(body) : script.For(opcode);
            MemoryStream reply = new MemoryStream();
            List<string> codes = new List<string>();
            foreach (ReplyFrame frame in frames)
            {
                byte[] bytes = frame.Bytes;
                // A scripted recharge result (short size, flag, code, then byte state, UTF order id,
                // byte rechargeFirst) leaves unpaid and grants no first recharge.
                if (frame.Code == RechargeResultReply && !rechargePaid && bytes.Length > 8)
                {
                    bytes = (byte[])bytes.Clone();
                    if (bytes[6] == 1)
                    {
                        bytes[6] = unchecked((byte)-2);
                    }
                    int first = 9 + ((bytes[7] << 8) | bytes[8]);
                    if (first < bytes.Length)
                    {
                        bytes[first] = 0;
                    }
                }
                reply.Write(bytes, 0, bytes.Length);
                codes.Add(frame.Code.ToString());
            }
            WriteLog(channel + " " + opcode + " " + Hex.Of(body, MaxShownBodyBytes)
                + " -> " + (codes.Count == 0 ? "(no reply)" : string.Join(" ", codes.ToArray())));
            return reply.ToArray();
        }

        /// <summary>
        /// RechargeOrderSTOC 1204 (state 1: order received), then RechargeResultSTOC 1206 with the
        /// state (-2 verification failed unless paid was set), the request's sdkOrderId and
        /// rechargeFirst 0. RechargeOrderCTOS body: UTF pwdkey, long roleId, byte sid, UTF sdkOrderId,
        /// UTF transactionId, UTF itemId.
        /// </summary>
        private List<ReplyFrame> RechargeReplies(byte[] body)
        {
            string orderId = string.Empty;
            try
            {
                PacketReader reader = new PacketReader(body);
                reader.ReadUTF();
                reader.ReadLong();
                reader.ReadByte();
                orderId = reader.ReadUTF();
            }
            catch (Exception)
            {
            }
            PacketWriter received = new PacketWriter();
            received.WriteByte(1);
            PacketWriter result = new PacketWriter();
            result.WriteByte(rechargePaid ? 1 : -2);
            result.WriteUTF(orderId);
            result.WriteByte(0);
            return new List<ReplyFrame>
            {
                new ReplyFrame(RechargeOrderReply, PacketWriter.Frame(RechargeOrderReply, received.ToArray())),
                new ReplyFrame(RechargeResultReply, PacketWriter.Frame(RechargeResultReply, result.ToArray()))
            };
        }

        private void WriteLog(string line)
        {
            TextWriter log = Log;
            if (log == null)
            {
                return;
            }
            lock (log)
            {
                log.WriteLine(line);
                log.Flush();
            }
        }

        private void HttpLoop(HttpListener listener)
        {
            while (running)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(state => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                string method = context.Request.HttpMethod;
                if (method == "GET" || method == "HEAD")
                {
                    ServeFile(context, method == "HEAD");
                    return;
                }
                byte[] payload;
                using (MemoryStream body = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(body);
                    payload = body.ToArray();
                }
                byte[] reply = Handle("http", payload);
                if (reply == null)
                {
                    // Mono's HttpListener cannot drop a connection unanswered (Abort still sends 200).
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                    return;
                }
                context.Response.StatusCode = 200;
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = reply.Length;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.OutputStream.Close();
                context.Response.Close();
            }
            catch (Exception e)
            {
                WriteLog("http error: " + e.Message);
                try
                {
                    context.Response.Abort();
                }
                catch (Exception)
                {
                }
            }
        }

        private void ServeFile(HttpListenerContext context, bool headOnly)
        {
            string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            string path = FilesFolder == null || name.Contains("..") ? null : Path.Combine(FilesFolder, name);
            WriteLog("http " + context.Request.HttpMethod + " /" + name);
            if (path == null || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            byte[] data = File.ReadAllBytes(path);
            context.Response.StatusCode = 200;
            context.Response.ContentLength64 = data.Length;
            if (!headOnly)
            {
                context.Response.OutputStream.Write(data, 0, data.Length);
            }
            context.Response.Close();
        }

        private void TcpAcceptLoop(TcpListener listener)
        {
            while (running)
            {
                Socket client;
                try
                {
                    client = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    break;
                }
                lock (clientLock)
                {
                    if (!running)
                    {
                        CloseQuietly(client);
                        break;
                    }
                    clients.Add(client);
                }
                Thread reader = new Thread(() => TcpClientLoop(client));
                reader.IsBackground = true;
                reader.Name = "GameServer.tcp.client";
                reader.Start();
            }
        }

        /// <summary>
        /// Reads int32 big-endian length + payload frames; each request's reply frames go out in one
        /// Send, with no length prefix.
        /// </summary>
        private void TcpClientLoop(Socket client)
        {
            try
            {
                byte[] header = new byte[4];
                while (running)
                {
                    if (!ReadFully(client, header))
                    {
                        break;
                    }
                    int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                    if (length < 0 || length > 16 * 1024 * 1024)
                    {
                        WriteLog("tcp error: bad frame length " + length);
                        break;
                    }
                    byte[] payload = new byte[length];
                    if (!ReadFully(client, payload))
                    {
                        break;
                    }
                    byte[] reply = Handle("tcp", payload);
                    if (reply == null)
                    {
                        break;
                    }
                    if (reply.Length > 0)
                    {
                        client.Send(reply);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                lock (clientLock)
                {
                    clients.Remove(client);
                }
                CloseQuietly(client);
            }
        }

        private static bool ReadFully(Socket socket, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        private static void CloseQuietly(Socket socket)
        {
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            try
            {
                socket.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
