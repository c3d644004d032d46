// Stand-in for the Unity engine (UnityEngine): textures kept as image bytes and a pixel array, nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        PVRTC_RGB2 = 30,
        PVRTC_RGBA2 = 31,
        PVRTC_RGB4 = 32,
        PVRTC_RGBA4 = 33,
        ETC_RGB4 = 34,
        ATC_RGB4 = 35,
        ATC_RGBA8 = 36
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }

        public Vector2 texelSize
        {
            get { return new Vector2(m_Width > 0 ? 1f / m_Width : 0f, m_Height > 0 ? 1f / m_Height : 0f); }
        }

        public IntPtr GetNativeTexturePtr()
        {
            // Always IntPtr.Zero in this stub, unlike Unity, which returns the native graphics-API
            // handle of the texture.
            return IntPtr.Zero;
        }
    }

    public class Texture2D : Texture
    {
        private byte[] m_ImageBytes;
        private Color[] m_Pixels;
        private bool m_PixelsChanged;

        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
            this.format = format;
            // mipmapCount is 1 whatever mipmap says, unlike Unity, which counts the whole mip
            // chain when mipmaps are requested; the linear flag of the five-argument constructor
            // is dropped too.
            mipmapCount = mipmap ? 1 : 1;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
            : this(width, height, format, mipmap)
        {
        }

        public TextureFormat format { get; private set; }

        public int mipmapCount { get; private set; }

        /// <summary>
        /// Each read builds a new 4x4 texture here, unlike Unity, which hands back one shared
        /// built-in texture.
        /// </summary>
        public static Texture2D whiteTexture
        {
            get { return Filled(Color.white); }
        }

        public static Texture2D blackTexture
        {
            get { return Filled(Color.black); }
        }

        private static Texture2D Filled(Color c)
        {
            Texture2D t = new Texture2D(4, 4);
            for (int i = 0; i < 16; i++)
            {
                t.SetPixel(i % 4, i / 4, c);
            }
            return t;
        }

        // Keeps the bytes; width and height come from a PNG or JPEG header. False (and an 8x8 image) otherwise.
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            if (data == null || !ImageHeader.TryRead(data, out w, out h))
            {
                m_ImageBytes = null;
                m_Pixels = null;
                m_Width = 8;
                m_Height = 8;
                return false;
            }
            m_ImageBytes = (byte[])data.Clone();
            m_Pixels = null;
            m_PixelsChanged = false;
            // format stays as constructed, unlike Unity, where loading a PNG or JPEG changes the
            // texture format.
            m_Width = w;
            m_Height = h;
            return true;
        }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            return LoadImage(data);
        }

        /// <summary>
        /// Empty body: the bytes are ignored and the pixels stay as they were, unlike Unity, which
        /// fills the texture from them.
        /// </summary>
        public void LoadRawTextureData(byte[] data)
        {
        }

        public byte[] GetRawTextureData()
        {
            // A fresh zero-filled array of four bytes per pixel whatever the format, unlike Unity,
            // which returns the texture's actual data.
            return new byte[m_Width * m_Height * 4];
        }

        private Color[] Pixels()
        {
            if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height)
            {
                m_Pixels = ImageHeader.Decode(m_ImageBytes, m_Width, m_Height);
            }
            return m_Pixels;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width <= 0 || m_Height <= 0)
            {
                return Color.clear;
            }
            // Out-of-range coordinates are always clamped here, unlike Unity, which clamps or
            // repeats according to wrapMode; GetPixelBilinear clamps likewise.
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return Pixels()[y * m_Width + x];
        }

        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Width <= 0 || m_Height <= 0)
            {
                return Color.clear;
            }
            float fx = Mathf.Clamp01(u) * (m_Width - 1);
            float fy = Mathf.Clamp01(v) * (m_Height - 1);
            int x0 = (int)fx;
            int y0 = (int)fy;
            int x1 = Math.Min(x0 + 1, m_Width - 1);
            int y1 = Math.Min(y0 + 1, m_Height - 1);
            float tx = fx - x0;
            float ty = fy - y0;
            Color a = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x1, y0), tx);
            Color b = Color.LerpUnclamped(GetPixel(x0, y1), GetPixel(x1, y1), tx);
            return Color.LerpUnclamped(a, b, ty);
        }

        public Color[] GetPixels()
        {
            return (Color[])Pixels().Clone();
        }

        public Color32[] GetPixels32()
        {
            Color[] p = Pixels();
            Color32[] r = new Color32[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                r[i] = p[i];
            }
            return r;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
            {
                return;
            }
            Pixels()[y * m_Width + x] = color;
            m_PixelsChanged = true;
        }

        public void SetPixels(Color[] colors)
        {
            Color[] p = Pixels();
            Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
            m_PixelsChanged = true;
        }

        public void SetPixels32(Color32[] colors)
        {
            Color[] p = Pixels();
            for (int i = 0; i < Math.Min(colors.Length, p.Length); i++)
            {
                p[i] = colors[i];
            }
            m_PixelsChanged = true;
        }

        // Nothing is rendered: the read area is blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, false);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Pixels();
            m_PixelsChanged = true;
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        /// <summary>
        /// makeNoLongerReadable is ignored, so pixel reads keep working, unlike Unity, where they
        /// fail once it is set.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        public bool Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = null;
            m_ImageBytes = null;
            m_PixelsChanged = true;
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            return Resize(width, height);
        }

        /// <summary>
        /// Empty body: format stays unchanged, unlike Unity, which compresses the texture to a DXT
        /// format.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }

        // The loaded bytes if they are a PNG and untouched; otherwise the pixels written as a PNG.
        public byte[] EncodeToPNG()
        {
            if (m_ImageBytes != null && !m_PixelsChanged && ImageHeader.IsPng(m_ImageBytes))
            {
                return (byte[])m_ImageBytes.Clone();
            }
            return ImageHeader.EncodePng(Pixels(), Math.Max(1, m_Width), Math.Max(1, m_Height));
        }

        // The loaded bytes if they are a JPEG and untouched; otherwise the pixels as JPEG (PNG if no encoder is there).
        public byte[] EncodeToJPG()
        {
            return EncodeToJPG(75);
        }

        public byte[] EncodeToJPG(int quality)
        {
            if (m_ImageBytes != null && !m_PixelsChanged && ImageHeader.IsJpeg(m_ImageBytes))
            {
                return (byte[])m_ImageBytes.Clone();
            }
            return ImageHeader.EncodeJpeg(Pixels(), Math.Max(1, m_Width), Math.Max(1, m_Height), quality);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public int depth { get; set; }

        public static RenderTexture active { get; set; }

        /// <summary>
        /// Nothing is allocated, and IsCreated reports true even before Create, unlike Unity, where
        /// it is false until the texture is created.
        /// </summary>
        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }

        public bool IsCreated()
        {
            return true;
        }

        public static RenderTexture GetTemporary(int width, int height)
        {
            // Always a new RenderTexture, unlike Unity, which may hand back a pooled one;
            // ReleaseTemporary does nothing.
            return new RenderTexture(width, height, 0);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture(width, height, depthBuffer);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    // No camera on this device: it never plays.
    public class WebCamTexture : Texture
    {
        public WebCamTexture()
        {
        }

        public WebCamTexture(int requestedWidth, int requestedHeight)
        {
            // The requested size goes to width and height while requestedWidth and requestedHeight
            // stay 0, unlike Unity, where those properties return the requested values;
            // requestedFPS passed to the constructor is dropped.
            m_Width = requestedWidth;
            m_Height = requestedHeight;
        }

        public WebCamTexture(string deviceName)
        {
            this.deviceName = deviceName;
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            this.deviceName = deviceName;
            m_Width = requestedWidth;
            m_Height = requestedHeight;
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
            : this(deviceName, requestedWidth, requestedHeight)
        {
        }

        public string deviceName { get; set; }
        public float requestedFPS { get; set; }
        public int requestedWidth { get; set; }
        public int requestedHeight { get; set; }
        public bool isPlaying { get { return false; } }
        public bool didUpdateThisFrame { get { return false; } }
        public int videoRotationAngle { get { return 0; } }
        public bool videoVerticallyMirrored { get { return false; } }

        public static WebCamDevice[] devices
        {
            get { return new WebCamDevice[0]; }
        }

        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void Stop()
        {
        }

        public Color GetPixel(int x, int y)
        {
            return Color.black;
        }

        public Color[] GetPixels()
        {
            return new Color[Math.Max(0, m_Width * m_Height)];
        }

        public Color32[] GetPixels32()
        {
            return new Color32[Math.Max(0, m_Width * m_Height)];
        }
    }

    public struct WebCamDevice
    {
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get; private set; }
        public Vector2 pivot { get; private set; }
        public Bounds bounds { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.textureRect = rect;
            s.pivot = pivot;
            s.pixelsPerUnit = pixelsPerUnit;
            // Bounds are centred on the origin whatever the pivot, and pivot keeps the normalized
            // value passed in, unlike Unity, which offsets the bounds by the pivot and reports
            // pivot in pixels.
            s.bounds = new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
            return s;
        }
    }

    // Image bytes: PNG/JPEG headers, a plain PNG writer, and decoding through System.Drawing where it is present.
    internal static class ImageHeader
    {
        public static bool IsPng(byte[] d)
        {
            return d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47 && d[4] == 0x0D && d[5] == 0x0A && d[6] == 0x1A && d[7] == 0x0A;
        }

        public static bool IsJpeg(byte[] d)
        {
            return d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8;
        }

        public static bool TryRead(byte[] d, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (IsPng(d))
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return width > 0 && height > 0;
            }
            if (!IsJpeg(d))
            {
                return false;
            }
            int i = 2;
            while (i + 9 < d.Length)
            {
                if (d[i] != 0xFF)
                {
                    i++;
                    continue;
                }
                byte marker = d[i + 1];
                if (marker == 0xFF)
                {
                    i++;
                    continue;
                }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    i += 2;
                    continue;
                }
                int length = (d[i + 2] << 8) | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = (d[i + 5] << 8) | d[i + 6];
                    width = (d[i + 7] << 8) | d[i + 8];
                    return width > 0 && height > 0;
                }
                if (marker == 0xD9 || marker == 0xDA)
                {
                    return false;
                }
                i += 2 + length;
            }
            return false;
        }

        // Pixels bottom row first, as the engine keeps them. Blank (white) if the bytes cannot be decoded.
        public static Color[] Decode(byte[] bytes, int width, int height)
        {
            int n = Math.Max(0, width * height);
            Color[] pixels = new Color[n];
            for (int i = 0; i < n; i++)
            {
                pixels[i] = Color.white;
            }
            if (bytes == null || n == 0)
            {
                return pixels;
            }
            try
            {
                DrawingCodec.Decode(bytes, width, height, pixels);
            }
            catch (Exception)
            {
            }
            return pixels;
        }

        public static byte[] EncodeJpeg(Color[] pixels, int width, int height, int quality)
        {
            try
            {
                return DrawingCodec.EncodeJpeg(pixels, width, height, quality);
            }
            catch (Exception)
            {
                return EncodePng(pixels, width, height);
            }
        }

        public static byte[] EncodePng(Color[] pixels, int width, int height)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    int i = y * width + x;
                    Color32 c = pixels != null && i < pixels.Length ? (Color32)pixels[i] : new Color32(0, 0, 0, 255);
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            byte[] data = raw.ToArray();
            MemoryStream z = new MemoryStream();
            z.WriteByte(0x78);
            z.WriteByte(0x9C);
            using (DeflateStream deflate = new DeflateStream(z, CompressionMode.Compress, true))
            {
                deflate.Write(data, 0, data.Length);
            }
            uint adler = Adler32(data);
            z.WriteByte((byte)(adler >> 24));
            z.WriteByte((byte)(adler >> 16));
            z.WriteByte((byte)(adler >> 8));
            z.WriteByte((byte)adler);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            PutInt(ihdr, 0, width);
            PutInt(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            PutInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(t, 0xFFFFFFFFu);
            crc = Crc(data, crc) ^ 0xFFFFFFFFu;
            byte[] c = new byte[4];
            PutInt(c, 0, (int)crc);
            s.Write(c, 0, 4);
        }

        private static uint[] s_CrcTable;

        private static uint Crc(byte[] data, uint crc)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            foreach (byte b in data)
            {
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        private static uint Adler32(byte[] data)
        {
            uint a = 1;
            uint b = 0;
            foreach (byte d in data)
            {
                a = (a + d) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }
    }
}
