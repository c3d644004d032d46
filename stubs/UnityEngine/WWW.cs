// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, a real HTTP request on its own thread (file:// reads the file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// WWWForm builds a request body, URL-encoded or multipart once binary data is added. WWW runs
    /// the request on a background thread: it reads a file: URL from disk or sends a GET or POST
    /// over HttpWebRequest. Its results show only once the thread sets isDone, with any failure's
    /// message kept in error.
    /// </summary>
    public sealed class WWWForm
    {
        private readonly List<string> m_Names = new List<string>();
        private readonly List<byte[]> m_Values = new List<byte[]>();
        private readonly List<string> m_FileNames = new List<string>();
        private readonly List<string> m_Types = new List<string>();
        private readonly string m_Boundary = "----FormBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
        private bool m_Multipart;

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            m_Names.Add(fieldName);
            m_Values.Add(e.GetBytes(value ?? ""));
            m_FileNames.Add(null);
            m_Types.Add("text/plain; charset=\"utf-8\"");
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, null, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            AddBinaryData(fieldName, contents, fileName, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            m_Names.Add(fieldName);
            m_Values.Add(contents ?? new byte[0]);
            m_FileNames.Add(fileName ?? fieldName + ".dat");
            m_Types.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                if (!m_Multipart)
                {
                    for (int i = 0; i < m_Names.Count; i++)
                    {
                        if (i > 0)
                        {
                            ms.WriteByte((byte)'&');
                        }
                        byte[] part = Encoding.ASCII.GetBytes(WWW.EscapeURL(m_Names[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_Values[i])));
                        ms.Write(part, 0, part.Length);
                    }
                    return ms.ToArray();
                }
                for (int i = 0; i < m_Names.Count; i++)
                {
                    StringBuilder head = new StringBuilder();
                    head.Append("--").Append(m_Boundary).Append("\r\n");
                    head.Append("Content-Disposition: form-data; name=\"").Append(m_Names[i]).Append('"');
                    if (m_FileNames[i] != null)
                    {
                        head.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                    }
                    head.Append("\r\nContent-Type: ").Append(m_Types[i]).Append("\r\n\r\n");
                    byte[] h = Encoding.UTF8.GetBytes(head.ToString());
                    ms.Write(h, 0, h.Length);
                    ms.Write(m_Values[i], 0, m_Values[i].Length);
                    ms.WriteByte((byte)'\r');
                    ms.WriteByte((byte)'\n');
                }
                byte[] end = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
                ms.Write(end, 0, end.Length);
                return ms.ToArray();
            }
        }
    }

    public sealed class WWW : IDisposable
    {
        private readonly string m_Url;
        private readonly byte[] m_PostData;
        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private volatile bool m_IsDone;
        private volatile float m_Progress;
        private string m_Error;
        private byte[] m_Bytes;
        private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        private Texture2D m_Texture;
        private Thread m_Thread;
        private volatile bool m_Disposed;

        public WWW(string url)
            : this(url, (byte[])null, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, WWWForm form)
            : this(url, form != null ? form.data : null, form != null ? form.headers : null)
        {
        }

        public WWW(string url, byte[] postData)
            : this(url, postData, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, byte[] postData, Hashtable headers)
            : this(url, postData, ToDictionary(headers))
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            m_PostData = postData;
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> kv in headers)
                {
                    m_Headers[kv.Key] = kv.Value;
                }
            }
            m_Thread = new Thread(Run);
            m_Thread.IsBackground = true;
            m_Thread.Name = "WWW " + url;
            m_Thread.Start();
        }

        private static Dictionary<string, string> ToDictionary(Hashtable table)
        {
            if (table == null)
            {
                return null;
            }
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (DictionaryEntry e in table)
            {
                d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
            }
            return d;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version is ignored and nothing is cached: each call starts a fresh download.
            // Unity instead keeps versioned asset bundles in its cache.
            return new WWW(url);
        }

        private void Run()
        {
            try
            {
                if (m_Url == null)
                {
                    throw new ArgumentException("URL is null");
                }
                if (m_Url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    ReadFile();
                }
                else
                {
                    Request();
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
                if (m_Bytes == null)
                {
                    m_Bytes = new byte[0];
                }
            }
            finally
            {
                m_Progress = 1f;
                m_IsDone = true;
            }
        }

        private void ReadFile()
        {
            string path = m_Url.Substring(5);
            while (path.StartsWith("//"))
            {
                path = path.Substring(1);
            }
            if (path.Contains("%"))
            {
                path = Uri.UnescapeDataString(path);
            }
            if (!File.Exists(path))
            {
                m_Error = "Couldn't open file " + path;
                m_Bytes = new byte[0];
                return;
            }
            m_Bytes = File.ReadAllBytes(path);
        }

        private void Request()
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(m_Url);
            req.Timeout = 60000;
            req.ReadWriteTimeout = 60000;
            // The engine's WWW has its own transport: it does not wait on connections that the
            // code's own HttpWebRequests hold open.
            req.ConnectionGroupName = "WWW";
            foreach (KeyValuePair<string, string> kv in m_Headers)
            {
                if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    req.ContentType = kv.Value;
                }
                else if (string.Equals(kv.Key, "User-Agent", StringComparison.OrdinalIgnoreCase))
                {
                    req.UserAgent = kv.Value;
                }
                else
                {
                    try
                    {
                        req.Headers[kv.Key] = kv.Value;
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            if (m_PostData != null)
            {
                req.Method = "POST";
                if (req.ContentType == null)
                {
                    req.ContentType = "application/x-www-form-urlencoded";
                }
                req.ContentLength = m_PostData.Length;
                using (Stream s = req.GetRequestStream())
                {
                    s.Write(m_PostData, 0, m_PostData.Length);
                }
            }
            else
            {
                req.Method = "GET";
            }
            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException e)
            {
                resp = e.Response as HttpWebResponse;
                if (resp == null)
                {
                    throw;
                }
            }
            using (resp)
            {
                Dictionary<string, string> headers = new Dictionary<string, string>();
                foreach (string key in resp.Headers.AllKeys)
                {
                    headers[key.ToUpperInvariant()] = resp.Headers[key];
                }
                headers["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.StatusDescription;
                m_ResponseHeaders = headers;
                MemoryStream ms = new MemoryStream();
                using (Stream s = resp.GetResponseStream())
                {
                    byte[] buffer = new byte[8192];
                    long total = resp.ContentLength;
                    int n;
                    while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (m_Disposed)
                        {
                            throw new OperationCanceledException("WWW disposed");
                        }
                        ms.Write(buffer, 0, n);
                        if (total > 0)
                        {
                            m_Progress = Math.Min(0.99f, (float)ms.Length / total);
                        }
                    }
                }
                m_Bytes = ms.ToArray();
                int code = (int)resp.StatusCode;
                if (code < 200 || code > 299)
                {
                    m_Error = code + " " + resp.StatusDescription;
                }
            }
        }

        private void CheckDone()
        {
            if (!m_IsDone)
            {
                throw new UnityException("WWW is not ready downloading yet");
            }
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_IsDone ? 1f : m_Progress; }
        }

        public float uploadProgress
        {
            // Upload progress is never tracked here. It stays 0 until the request finishes, then
            // jumps to 1, whereas Unity reports the upload as it goes.
            get { return m_IsDone ? 1f : 0f; }
        }

        public int bytesDownloaded
        {
            get { return m_IsDone && m_Bytes != null ? m_Bytes.Length : 0; }
        }

        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get
            {
                CheckDone();
                return m_Bytes ?? new byte[0];
            }
        }

        public int size
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return m_IsDone ? m_ResponseHeaders : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                CheckDone();
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(m_Bytes ?? new byte[0]);
                    m_Texture.name = m_Url;
                }
                return m_Texture;
            }
        }

        public Texture2D textureNonReadable
        {
            // This returns the same readable texture as texture, unlike Unity, which gives a
            // texture without a CPU-readable copy.
            get { return texture; }
        }

        public AssetBundle assetBundle
        {
            // This is always null in this stub. Unity instead builds an AssetBundle from the
            // downloaded bytes.
            get { return null; }
        }

        public AudioClip audioClip
        {
            // This is always null in this stub. Unity instead decodes the download into an
            // AudioClip.
            get { return null; }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            CheckDone();
            tex.LoadImage(m_Bytes ?? new byte[0]);
        }

        public void Dispose()
        {
            m_Disposed = true;
        }

        public static string EscapeURL(string s)
        {
            return EscapeURL(s, Encoding.UTF8);
        }

        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                {
                    sb.Append(c);
                }
                else if (c == ' ')
                {
                    sb.Append('+');
                }
                else
                {
                    sb.Append('%').Append(((int)b).ToString("x2"));
                }
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        public static string UnEscapeURL(string s, Encoding e)
        {
            // The encoding argument is ignored. Decoding always goes through
            // Uri.UnescapeDataString, which reads escapes as UTF-8, unlike Unity, which decodes
            // with the given encoding.
            return UnEscapeURL(s);
        }
    }
}
