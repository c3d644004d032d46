/*
 * Downloads a zipped level the same way as U.UWWWLoad and extracts it with the same entry path
 * check. Before downloading, it also starts one non-background thread if none is stored. The
 * thread spins and logs a counter until it reaches 1000, and StopLoading aborts it and clears the
 * field so a later load can start another.
 */
using System;
using System.IO; 
using ICSharpCode.SharpZipLib.Zip; 
using UnityEngine;
using System.Threading;
public class UWWW:MonoBehaviour
{
    /// <summary>
    /// Holds the one counter thread; it stays non-null after the thread finishes, until StopLoading
    /// clears it.
    /// </summary>
    private static Thread m_Thread = null;  
    public static bool UWWWLoad(string url)
    {
        try
        {
            string name = GetFileName(url);
            string targetPath = Assets.Script.Common.AssetBundleLoger.ApplicationPersistentAssets + Assets.Script.Common.AssetBundleLoger.GetPathGap();
            string mainpath = targetPath + name + ".zip";
            //如果关卡没有文件夹创建一个
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }
            //如果本地有关卡文件就加载本地文件
            if (File.Exists(targetPath + name + ".assetbundle"))
            {
                return true;
            }
            // Only the first call starts a thread. Because IsBackground is false, that thread
            // keeps the process running until its loop ends or it is aborted.
            if (m_Thread == null)
            { 
                m_Thread = new Thread(new ParameterizedThreadStart(StartLoading));
                m_Thread.IsBackground = false;
                m_Thread.Start();
            }
            WWW www = new WWW(url);
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            byte[] bytes =  new byte[]{};
            // Same blocking wait and timeouts as U.UWWWLoad: an error after 1 s returns false, and
            // empty data from 4.5 s on returns false.
            while (!www.isDone)
            {
                if (sw.ElapsedMilliseconds >= 1000)
                {
                    //首先过滤掉网路断开
                    if (www.error != null)
                    {
                        Window<MessageBoxWnd>.Instance.Show("连接超时---- - 请稍后ffff");
                        sw.Stop();
                        return false;
                    }
                    else if (sw.ElapsedMilliseconds >= 4500)//因为网路这个方法容易超时，从1、2个月前就有数据不能返回，但这里会继续执行，导致程序容易卡死
                    {
                        bytes = www.bytes;
                        if (bytes.Length == 0)
                        {
                            Window<MessageBoxWnd>.Instance.Show("连接超时---- - 请稍后,没有返回数据");
                            sw.Stop();
                            return false;
                        }
                    }
                }
            }
            try
            {
                File.WriteAllBytes(mainpath, www.bytes);
            }
            catch (Exception e)
            {
                Window<MessageBoxWnd>.Instance.Show(e.Message);
                throw;
            }
            //将下载下来的zip关卡在本地解压
            Decompress(mainpath, targetPath);
            sw.Stop();
            Log4NetUitl.unityLog(sw.ElapsedMilliseconds);
            File.Delete(mainpath);
        }
        catch (Exception e)
        {
            Window<MessageBoxWnd>.Instance.Show(e.Message);
            throw;
        }

        return true;
	}
    private static void StartLoading(object obj)
    {
        long time = 0;
        int num = 1;
        System.Diagnostics.Stopwatch sw=new System.Diagnostics.Stopwatch();
        sw.Start();
        // Busy-loops without sleeping and advances num only after more than 10 ms have passed.
        // Counting from 1 to 1000 therefore takes at least about 10 s and logs each step.
        while (num < 1000)
        {
            if (sw.ElapsedMilliseconds - time > 10)
            {
                time = sw.ElapsedMilliseconds;
                num++; 
                Log4NetUitl.unityLog("wwwwwwwwwwwwwwwwwww"+num);
            }
        }
        Log4NetUitl.unityLog("aaaaaaaaaaaaaaaaaa11111111111111111");
    }
    public static void StopLoading()
    {
        Log4NetUitl.unityLog("aaaaaaaaaaaaaaaaaa22222222222222");
        if (m_Thread != null)
        {
            // Aborts the thread if it is still running and clears the field, so the next UWWWLoad
            // starts a fresh one.
            m_Thread.Abort();
            m_Thread = null;
        }
    }
    /// <summary>
    /// Same containment rule as U.GetEntryPath: base plus entry must resolve under the base folder,
    /// otherwise an IOException stops extraction.
    /// </summary>
    private static string GetEntryPath(string baseDir, string entryName)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "./" + entryName : baseDir + entryName);
        if (!full.StartsWith(root, StringComparison.Ordinal))
        {
            throw new IOException("Zip entry is outside the target folder: " + entryName);
        }
        return baseDir + entryName;
    }
	/// <summary>
	/// Last '/' segment cut at its first dot. For example, "maps/level1.zip" gives "level1",
	/// matching the name used for both the .zip and the .assetbundle check.
	/// </summary>
	public static string GetFileName(string path)
	{
	    string[] paths = path.Split('/');
	    string pathUrl = paths[paths.Length - 1];
	    string[] patharrs = pathUrl.Split('.');
	    string name = patharrs[0];
	    return name;
	}
    /// <summary>
    /// 文件解压
    /// </summary>
    /// <param name="GzipFile">需要解压的文件</param>
    /// <param name="targetPath">解压后存储路径</param>
    public static void Decompress(string GzipFile, string targetPath)
    {
        // Same entry-by-entry extraction as U.Decompress, copying in 2048-byte chunks and creating
        // parent folders for entries whose names contain '/'.
        string newPath = targetPath;
        if (!Directory.Exists(newPath))
        {
            Directory.CreateDirectory(newPath);
        }
        string strDirectory = newPath;
        byte[] bytes = new byte[1];
        int size = 0;
        ZipEntry theEntry = null;
        
        using (ZipInputStream s = new ZipInputStream(File.OpenRead(GzipFile)))
        {  
            while ((theEntry = s.GetNextEntry()) != null)
            {
                 
                if (theEntry.IsDirectory)//创建文件夹
                { 
                    string entryDir = GetEntryPath(strDirectory, theEntry.Name);
                    if (!Directory.Exists(entryDir))
                    {
                        Directory.CreateDirectory(entryDir);  

                    }
                }
                else if (theEntry.Name != String.Empty)//创建文件
                {
                    string entryFile = GetEntryPath(strDirectory, theEntry.Name);
                    if (theEntry.Name.Contains("/"))
                    {
                        string directoryName = theEntry.Name.Remove(theEntry.Name.LastIndexOf("/") + 1);
                        string entryDir = GetEntryPath(strDirectory, directoryName);
                        if (!Directory.Exists(entryDir))
                        {
                            Directory.CreateDirectory(entryDir);  
                        }
                    }
                    using(FileStream writer = File.Create(entryFile))
                    {
                        while (true)
                        {
                            bytes = new byte[2048];
                            size = s.Read(bytes, 0, bytes.Length);
                            if (size <= 0)
                                break;
                            writer.Write(bytes, 0, size);
                        }
                         
                        writer.Close(); 
                        
                    } 
                } 
            }
             
            s.Close();
        }
    }
}
