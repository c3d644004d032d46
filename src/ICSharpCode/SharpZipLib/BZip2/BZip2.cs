/*
 * Compresses or decompresses a whole stream with bzip2. Each method wraps one stream in a BZip2
 * input or output stream and pumps the data through StreamUtils.Copy with a fresh 4096-byte
 * buffer. The isStreamOwner flag is handed to the wrapper's IsStreamOwner. The finally block
 * closes the other, unwrapped stream when the flag is true, even if copying throws.
 */
using ICSharpCode.SharpZipLib.Core;
using System;
using System.IO;

namespace ICSharpCode.SharpZipLib.BZip2
{
   public static class BZip2
    {

        public static void Decompress(Stream inStream, Stream outStream, bool isStreamOwner)
        {
            if (inStream == null || outStream == null)
            {
                throw new Exception("Null Stream");
            }

            try
            {
                using (BZip2InputStream bzipInput = new BZip2InputStream(inStream))
                {
                    bzipInput.IsStreamOwner = isStreamOwner;
                    StreamUtils.Copy(bzipInput, outStream, new byte[4096]);
                }
            }
            finally
            {
                // Only the plain output stream is closed here; the wrapped input stream is left to
                // the BZip2InputStream's own ownership setting.
                if (isStreamOwner)
                {
                    outStream.Close();
                }
            }
        }

        public static void Compress(Stream inStream, Stream outStream, bool isStreamOwner, int level)
        {
            if (inStream == null || outStream == null)
            {
                throw new Exception("Null Stream");
            }

            try
            {
                using (BZip2OutputStream bzipOutput = new BZip2OutputStream(outStream, level))
                {
                    bzipOutput.IsStreamOwner = isStreamOwner;
                    StreamUtils.Copy(inStream, bzipOutput, new byte[4096]);
                }
            }
            finally
            {
                // Mirrors Decompress: here the unwrapped source is closed, only when the caller
                // hands over ownership.
                if (isStreamOwner)
                {
                    inStream.Close();
                }
            }
        }
    }
}
