/*
 * Shrinks image files in place and unpacks zip archives. Both GetPicThumbnail overloads load the
 * file through WWW, resize it with ScaleTexture and write the re-encoded bytes back over the
 * source path; they log failures instead of throwing them. ExtractZip streams each archive entry
 * into a target folder and creates folders as needed.
 */
using UnityEngine;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public class CompressUtil
{
    /// <summary>
    /// Size target, in kilobytes, for the JPEG quality loop.
    /// </summary>
    static int limitI = 5;

    /// <summary>
    /// Overwrites the file with JPEG bytes whose shorter side is 180 pixels. Quality then drops in
    /// steps of 5 until the size is under limitI KB or quality reaches 0.
    /// </summary>
    public static void GetPicThumbnail(string sourseFile)
    {
        try
        {
            int quality = 100;

            WWW www = new WWW("file:///" + sourseFile);
            // Busy-waits on the calling thread until the local file has loaded.
            while (!www.isDone) { }
            if (www.error != null)
                return;
            Texture2D texture = www.texture;

            //计算图片质量，并获取缩略图高与宽及质量
            //计算最小边
            int minLength = 0;
            if (texture.height > texture.width)
            {
                minLength = texture.width;
            }
            else {
                minLength = texture.height;
            }
            // Scales so that the shorter side becomes 180: a 1080x1920 image gives ration 6 and a
            // 180x320 thumbnail.
            float ration = minLength / 180f;
            float width = texture.width / ration;
            float height = texture.height / ration;

            texture = ScaleTexture(texture, (int)width, (int)height);

            byte[] bytes = texture.EncodeToJPG(quality);
            // Because of integer division, the loop ends once the JPEG is under 5120 bytes; at
            // quality 0 it stops anyway and writes whatever size results.
            while (bytes.Length / 1024 >= limitI && quality > 0)
            {
                quality -= 5;
                bytes = texture.EncodeToJPG(quality);
            }
            File.WriteAllBytes(sourseFile, bytes);
        }
        catch (System.Exception ex)
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "===CompressUtil.cs/Line.48===" + ex.Message);
        }
    }


    public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
        for (int i = 0; i < result.height; ++i)
        {
            for (int j = 0; j < result.width; ++j)
            {
                // Samples by normalised coordinates, so j = 90 in a result 180 pixels wide reads
                // the source at u = 0.5 with bilinear filtering.
                Color newColor = source.GetPixelBilinear((float)j / (float)result.width, (float)i / (float)result.height);
                result.SetPixel(j, i, newColor);
            }
        }

        // Apply uploads the SetPixel changes to the GPU.
        result.Apply();
        return result;
    }

    /// <summary>
    /// 头像压缩 倍数
    /// </summary>
    /// <param name="sourseFile"></param>
    /// <param name="ratio"></param>
    public static void GetPicThumbnail(string sourseFile, int ratio)
    {
        try
        {
            WWW www = new WWW("file:///" + sourseFile);
            while (!www.isDone) { }
            if (www.error != null)
                return;
            Texture2D texture = www.texture;
            byte[] texturebytes = texture.EncodeToPNG();

            Log4NetUitl.Logs(LevelLog.Debug, "==倍数====" + ratio);

            // Only files whose PNG encoding exceeds 100 KB (at least 103424 bytes) are resized;
            // smaller files are left untouched on disk.
            if (texturebytes.Length / 1024 > 100)
            {
                // Width and ratio are both ints, so the division truncates before the conversion
                // to float: 1000 / 3 gives 333. A ratio of 0 throws, and the catch logs it.
                float width = texture.width / ratio;
                float height = texture.height / ratio;

                texture = ScaleTexture(texture, (int)width, (int)height);
                texturebytes = texture.EncodeToPNG();
                File.WriteAllBytes(sourseFile, texturebytes);
            }
        }
        catch (System.Exception ex)
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "===CompressUtil.cs/Line.48===" + ex.Message);
        }
    }



    /// <summary>
    /// 解压文件
    /// </summary>
    /// <param name="inputFilePath"></param>
    /// <param name="outDirPath"></param>
    public static void ExtractZip(string inputFilePath, string outDirPath)
    {
        //打开压缩文件
        string baseDir;
        // baseDir is the full folder that every target path must stay under. It is forced to end
        // in a separator below so that the prefix test matches whole folder names. An empty
        // outDirPath means the current directory.
        if (string.IsNullOrEmpty(outDirPath))
        {
            baseDir = Path.GetFullPath(".");
        }
        else
        {
            baseDir = Path.GetFullPath(outDirPath);
            char last = outDirPath[outDirPath.Length - 1];
            if (last != Path.DirectorySeparatorChar && last != Path.AltDirectorySeparatorChar)
            {
                // Without a trailing separator, the last segment acts as a file-name prefix: for
                // "data/out", baseDir is the full path of "data" and entry "a.txt" is written to
                // "data/outa.txt".
                baseDir = Path.GetDirectoryName(baseDir) ?? baseDir;
            }
        }
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString(), System.StringComparison.Ordinal))
        {
            baseDir += Path.DirectorySeparatorChar;
        }

        using (ZipInputStream s = new ZipInputStream(File.OpenRead(inputFilePath)))
        {
            ZipEntry theEntry;
            //遍历压缩文件里的文件
            while ((theEntry = s.GetNextEntry()) != null)
            {
                // Entries that resolve outside baseDir, for example through '..' segments, are
                // logged and skipped.
                string targetPath = Path.GetFullPath(outDirPath + theEntry.Name);
                if (!targetPath.StartsWith(baseDir, System.StringComparison.Ordinal))
                {
                    Log4NetUitl.Logs(LevelLog.ERROR, "===CompressUtil.ExtractZip=== skip entry outside output directory: " + theEntry.Name);
                    continue;
                }
                if (theEntry.IsDirectory)
                {
                    Directory.CreateDirectory(targetPath);
                    continue;
                }
                // Creates any missing parent folders for file entries that appear without their
                // own directory entry.
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                using (FileStream streamWriter = File.Create(targetPath))
                {
                    int size = 2048;
                    byte[] data = new byte[2048];

                    // Copies the entry in 2048-byte chunks until Read returns 0 at the end of the
                    // entry.
                    while (true)
                    {
                        //读出数据
                        size = s.Read(data, 0, data.Length);
                        if (size > 0)
                            streamWriter.Write(data, 0, size);
                        else
                            break;
                    }
                }
            }
        }
    }
}
