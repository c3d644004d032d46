/*
 * Downloads one URL into a directory on a background thread, resuming from the bytes the local
 * file already holds. DownLoad first asks for the total size with a HEAD request, then requests
 * only the missing range and appends it in 1 KB chunks while updating progress. Close sets a flag
 * that the read loop checks between chunks, so a stop leaves a partial file that a later DownLoad
 * resumes. isDone and the callback fire only when progress equals 1.
 */
using UnityEngine;
using System;
using System.Threading;
using System.IO;
using System.Net;

public class HttpDownLoad {

    string serverUrl = string.Empty;
    string saveDir = string.Empty;
    Thread thread;
    bool isStop = false;

    public float progress { get; private set;}

    public bool isDone { get; private set;}

    public void OnClickEvent()
    {
        serverUrl = "http://192.168.1.66:8080/atlas/w_01.jpg";
        saveDir = "E:\\jdoe\\";
        DownLoad(serverUrl, saveDir,call);
    }

    void call()
    {
        Console.WriteLine("下载完成");
    }

    public void DownLoad(string url, string savePath, Action callBack)
    {
        // Reset so that a Close from an earlier download does not stop this one at once.
        isStop = false;

        thread = new Thread(() =>
        {
            if (!Directory.Exists(savePath))
                Directory.CreateDirectory(savePath);
            
            // The file is named after the URL's file name, so each URL resumes into its own file.
            string pathTemp = savePath + "/" + Path.GetFileName(url);

            using (FileStream fs = new FileStream(pathTemp, FileMode.OpenOrCreate, FileAccess.Write))
            {
                long fileLength = fs.Length;
                long allLength = GetLength(url);

                // Example: with 300 bytes on disk of a 1000-byte file, it seeks to 300, requests
                // the range from byte 300, and measures progress against the full 1000.
                if (fileLength < allLength)
                {
                    //断点续传核心，设置本地文件流的起始位置
                    fs.Seek(fileLength, SeekOrigin.Begin);

                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                    request.AddRange((int)fileLength);
                    Stream stream = request.GetResponse().GetResponseStream();
                    byte[] b = new byte[1024];
                    int length = stream.Read(b, 0, b.Length);
                    while (length > 0)
                    {
                        if (isStop)
                        {
                            break;
                        }
                        fs.Write(b, 0, length);
                        fileLength += length;
                        progress = (float)fileLength / (float)allLength;
                        length = stream.Read(b, 0, b.Length);
                    }
                    stream.Close();
                    stream.Dispose();
                }
                else if (allLength >= 0)
                {
                    // A size request that fails returns -1 and does not land here.
                    progress = 1;
                }
            }
            if (progress == 1)
            {
                isDone = true;
                // The callback runs on the download thread, not on the thread that called
                // DownLoad.
                if (callBack != null)
                    callBack();
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// 获取要下载文件总大小
    /// </summary>
    long GetLength(string url)
    {
        try
        {
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "HEAD";
            WebResponse response = null;
            response = request.GetResponse();
            return response.ContentLength;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            // With -1, no local length is smaller, so DownLoad writes nothing and leaves progress
            // unchanged.
            return -1;
        }
    }

    public void Close()
    {
        isStop = true;
    }



    
}
