// Stand-in for the Unity engine (UnityEngine): image decoding and JPEG writing through System.Drawing (kept apart so
// that a missing native image library only fails these calls).
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace UnityEngine
{
    internal static class DrawingCodec
    {
        public static void Decode(byte[] bytes, int width, int height, Color[] pixels)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            using (Bitmap bmp = new Bitmap(ms))
            {
                int w = System.Math.Min(width, bmp.Width);
                int h = System.Math.Min(height, bmp.Height);
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        System.Drawing.Color c = bmp.GetPixel(x, y);
                        pixels[(height - 1 - y) * width + x] = new Color32(c.R, c.G, c.B, c.A);
                    }
                }
            }
        }

        public static byte[] EncodeJpeg(Color[] pixels, int width, int height, int quality)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int i = (height - 1 - y) * width + x;
                        Color32 c = pixels != null && i < pixels.Length ? (Color32)pixels[i] : new Color32(0, 0, 0, 255);
                        bmp.SetPixel(x, y, System.Drawing.Color.FromArgb(255, c.r, c.g, c.b));
                    }
                }
                ImageCodecInfo codec = null;
                foreach (ImageCodecInfo info in ImageCodecInfo.GetImageEncoders())
                {
                    if (info.MimeType == "image/jpeg")
                    {
                        codec = info;
                    }
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    if (codec != null)
                    {
                        EncoderParameters p = new EncoderParameters(1);
                        p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)System.Math.Max(1, System.Math.Min(100, quality)));
                        bmp.Save(ms, codec, p);
                    }
                    else
                    {
                        bmp.Save(ms, ImageFormat.Jpeg);
                    }
                    return ms.ToArray();
                }
            }
        }
    }
}
