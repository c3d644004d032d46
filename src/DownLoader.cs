/*
 * Downloads a list of resources on a background thread and resumes partial files with HTTP range
 * requests. A first pass sends a HEAD request per item to total the remote sizes and to find files
 * already complete on disk, which seeds the public progress properties. Each item is then fetched
 * in list order and appended after the bytes already saved. The completion callback runs after the
 * list is processed, while failures are reported per item through the error callback. OnClose sets
 * a flag that the read loop checks between chunks.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System;

public class DownLoader
{
    Thread downThread;
    Action callBack;
    Action<string> callError;
    /// <summary>
    /// Set from OnClose. Once set, each remaining item still opens its file and sends its request
    /// but writes nothing, and the completion callback still runs.
    /// </summary>
    bool isStopThread;
    /// <summary>
    /// Starts at the bytes of files already complete on disk and grows by each chunk written.
    /// </summary>
    public long byteLength{get;private set;}
    /// <summary>
    /// Sum of the remote lengths; failed lookups add 0.
    /// </summary>
    public long byteAllLength { get; private set; }
    public int downFileCount { get; private set; }
    /// <summary>
    /// The full list count, including null entries.
    /// </summary>
    public int fileAllLength { get; private set; }

    public void DownAll(List<ResourceBean> resourceBeanList, Action callBack,Action<string> callError)
    {
        this.callBack = callBack;
        this.callError = callError;
        // With no items the completion callback runs at once on the caller's thread, and no thread
        // is started.
        if (resourceBeanList == null || resourceBeanList.Count < 1)
        {
            complete();
            return;
        }
        downThread = new Thread(CheckLengthDown);
        // As a background thread it does not keep the process alive.
        downThread.IsBackground = true;
        downThread.Name = "downThread";
        downThread.Start(resourceBeanList);
    }
    void CheckLengthDown(object dataObj)
    {
        List<ResourceBean> resourceBeanList = (List<ResourceBean>)dataObj;
        Dictionary<string, long> nameByteDic = new Dictionary<string, long>();
        long totalLength=0;
        int fileLength=0;
        // Sizes must be measured before StartDown so that nameByteDic holds the remote lengths.
        // Example: files of 100 and 200 bytes, with the first already saved whole, give
        // byteAllLength 300, byteLength 100, downFileCount 1, and a dictionary holding only the
        // second file mapped to 200.
        byteAllLength = CalcuteProgressLength(resourceBeanList,nameByteDic,out totalLength,out fileLength);
        byteLength = totalLength;
        downFileCount = fileLength;
        fileAllLength = resourceBeanList.Count;
        StartDown(resourceBeanList, nameByteDic);
        complete();
    }
    void StartDown(List<ResourceBean> resourceBeanList, Dictionary<string, long> nameByteDic)
    {
        for (int i = 0; i < resourceBeanList.Count; i++)
        {
            ResourceBean downingBean = resourceBeanList[i];
            if (downingBean == null)
            {
                continue;
            }
            long totalLength = 0;
            // A file left out of nameByteDic was already complete and counted by CalcuteProgressLength.
            bool counted = !nameByteDic.TryGetValue(downingBean.name, out totalLength);
            // For a file that is already complete, totalLength stays 0, so DownItem skips the
            // request and only runs DownComplete.
            DownItem(downingBean,totalLength,counted);
        }
    }
    void DownItem(ResourceBean downingBean,long totalLength,bool counted)
    {
        try
        {
            if (downingBean == null)
            {
                return;
            }
            // Names with a ".." segment are rejected before any path is built. The exception is
            // reported, and the loop moves on to the next item.
            if (HasParentSegment(downingBean.name))
            {
                throw new IOException("Invalid resource name: " + downingBean.name);
            }
            // A length of -1 means the HEAD lookup failed.
            if (totalLength < 0)
            {
                throw new IOException("Unable to get resource length: " + downingBean.url);
            }
            if (!Directory.Exists(downingBean.savePath))
            {
                Directory.CreateDirectory(downingBean.savePath);
            }
            // The folder and name are joined directly, so savePath must end with a separator.
            string savePath = downingBean.savePath + downingBean.name;
            // OpenOrCreate keeps the bytes already there, and their count is the resume offset.
            // Example: 400 of 1000 bytes are saved, so the method seeks to 400, requests bytes
            // from 400 onward, and appends the remaining 600.
            FileStream fs = new FileStream(savePath, FileMode.OpenOrCreate, FileAccess.Write);
            long currLength = fs.Length;
            // When the local file is already at or past the remote length, no request is made and
            // the file is left unchanged.
            if (currLength < totalLength)
            {
                fs.Seek(currLength, SeekOrigin.Begin);
                HttpWebRequest request = WebRequest.Create(downingBean.url) as HttpWebRequest;
                request.AddRange((int)currLength);
                Stream ns = request.GetResponse().GetResponseStream();
                Byte[] nbytes = new Byte[1024];
                int nReadSize = ns.Read(nbytes, 0, nbytes.Length);

                // Reads 1024-byte chunks until Read returns 0 or a stop is requested.
                while (nReadSize > 0)
                {
                    if (isStopThread)
                    {
                        break;
                    }
                    fs.Write(nbytes, 0, nReadSize);
                    byteLength += nReadSize;
                    nReadSize = ns.Read(nbytes, 0, nbytes.Length);
                }
                ns.Close();
                ns.Dispose();
            }
            fs.Close();
            fs.Dispose();
            // Incremented even when the loop stopped early.
            if (!counted)
            {
                downFileCount++;
            }
            downingBean.DownComplete();
        }
        catch(Exception e)
        {
            Console.WriteLine("==DownError==" + e.Message);
            if (callError != null)
            {
                callError(e.Message);
            }
        }
    }
    public void OnClose()
    {
        isStopThread = true;
    }
    /// <summary>
    /// Runs on the download thread unless the list was empty.
    /// </summary>
    void complete()
    {
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// Sends a HEAD request with a 5-second timeout and returns ContentLength, which is -1 when the
    /// server sends no length. Any exception also yields -1.
    /// </summary>
    long GetLength(string url)
    {
        long length = 0;
        try
        {
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "HEAD";
            request.Timeout = 5000;
            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
            length = response.ContentLength;
            response.Close();
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLog(e.Message);
            length = -1;
        }
        return length;
    }

    /// <summary>
    /// Clears nameByteDic, then looks up each non-null item's remote length. Items complete on disk
    /// are counted, and all others are stored by name with that length, possibly -1. A later item
    /// with the same name overwrites an earlier one.
    /// </summary>
    private long CalcuteProgressLength(List<ResourceBean> downResourceBeanList,Dictionary<string,long> nameByteDic, out long byteLength,out int fileLength)
    {
        long totalLength = 0;
        byteLength = 0;
        fileLength = 0;
        nameByteDic.Clear();
        for (int i = 0; i < downResourceBeanList.Count; i++)
        {
            ResourceBean resourceBean = downResourceBeanList[i];
            if (resourceBean == null)
            {
                continue;
            }
            long itemLenth = GetLength(resourceBean.url);
            // Clamping keeps a failed lookup from reducing the total.
            totalLength += Math.Max(0, itemLenth);
            long itemByteLength;
            if (AddDownedLength(itemLenth, resourceBean, out itemByteLength))
            {
                fileLength++;
            }
            else
            {
                nameByteDic[resourceBean.name] = itemLenth;
            }
            byteLength += itemByteLength;
        }
        return totalLength;
    }

    /// <summary>
    /// Splits on both slash kinds and matches only a whole ".." segment. "a/../b" returns true,
    /// "a..b" returns false, and null returns false.
    /// </summary>
    private static bool HasParentSegment(string name)
    {
        if (name == null)
        {
            return false;
        }
        string[] parts = name.Split('/', '\\');
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i] == "..")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true only when the local file exists and its size equals the remote length, so a
    /// length of -1 never matches. itemByteLength is 0 whenever false is returned.
    /// </summary>
    private bool AddDownedLength(long length,ResourceBean resourceBean,out long itemByteLength)
    {
        string savePath = resourceBean.savePath + resourceBean.name;
        if (!HasParentSegment(resourceBean.name) && File.Exists(savePath))
        {
            FileInfo fileInfo = new FileInfo(savePath);
            itemByteLength = fileInfo.Length;
            if (length == fileInfo.Length)
            {
                return true;
            }
        }
        itemByteLength = 0;
        return false;
    }
}
