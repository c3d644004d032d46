/*
 * Downloads a list of picture files one at a time, reuses local copies and reports through three
 * events. StartDownResource stores the list and its count. DownResource always works on the first
 * remaining name, trying LoadLocal first and otherwise starting the Down coroutine. Each success
 * ends in DownComp, which removes the name, raises the per-item event with progress and calls
 * DownResource again. The list drains this way until the all-complete event fires. An error raises
 * ErrorEvent and ends the chain, with the remaining names still in the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 下载赛场类和人物icon的管理类
/// </summary>
public class LadderDownDataManager
{

    /// <summary>
    /// 下载某项资源完成的事件
    /// string 已经下载完成的图片名
    /// byte[] 已经下载完成的字节流
    /// sbyte  计算的进度
    /// </summary>
    public System.Action<string, byte[], sbyte> ResourceCompleteEvent;

    /// <summary>
    /// 所有资源下载完成的事件
    /// </summary>
    public System.Action AllResourceCompleteEvent;
    /// <summary>
    /// 下载出错时的事件
    /// </summary>
    public System.Action<string> ErrorEvent;
    private List<string> DownNameList = new List<string>();
    private string ServerUrl;
    private string FilePath;
    private int AllCount;
    private System.Collections.IEnumerator DownRoutine;

    public LadderDownDataManager()
    {
    }

    /// <summary>
    /// 下载每项资源完成的事件，事件中携带已经下载资源的当前进度
    /// </summary>
    /// <param name="itemEvent"></param>
    public void AddEvent2Item(System.Action<string, byte[], sbyte> itemEvent)
    {
        ResourceCompleteEvent += itemEvent;
    }

    public void RemoveEvent4Item(System.Action<string, byte[], sbyte> allEvent)
    {
        if (ResourceCompleteEvent != null)
        {
            ResourceCompleteEvent -= allEvent;
        }
    }

    public void AddEvent2All(System.Action allEvent)
    {
        AllResourceCompleteEvent += allEvent;
    }

    public void RemoveEvent4All(System.Action allEvent)
    {
        if (AllResourceCompleteEvent != null)
        {
            AllResourceCompleteEvent -= allEvent;
        }
    }

    public void AddEvent2Error(System.Action<string> errorEvent)
    {
        ErrorEvent += errorEvent;
    }

    public void RemoveEvent4Error(System.Action<string> errorEvent)
    {
        if (ErrorEvent != null)
        {
            ErrorEvent -= errorEvent;
        }
    }
    /// <summary>
    /// 开始下载资源
    /// </summary>
    /// <param name="downNameList"></param>
    /// <param name="serverUrl"></param>
    /// <param name="filePath"></param>
    public void StartDownResource(List<string> downNameList, string serverUrl, string filePath)
    {
        // The caller's list object is kept rather than copied, so names DownComp removes also
        // vanish from the caller's list.
        DownNameList = downNameList;
        ServerUrl = serverUrl;
        FilePath = filePath;
        // AllCount is the progress denominator. An empty list goes straight to the all-complete
        // event, so it is never divided by zero.
        AllCount = downNameList.Count;
        DownResource();
    }

    private void DownResource()
    {
        if (DownNameList.Count < 1)
        {
            if (AllResourceCompleteEvent != null)
            {
                AllResourceCompleteEvent();
            }
            return;
        }
        // On a hit, LoadLocal calls DownComp itself, which calls DownResource again, so a run of
        // local hits is handled synchronously as one nested chain.
        if (LoadLocal())
        {
            return;
        }
        // DownRoutine is kept so StopDownResource can stop the running coroutine.
        DownRoutine = Down();
        CoroutinesManager.Instance.startCorutines(DownRoutine);
    }
    private System.Collections.IEnumerator Down()
    {
        string fileName = DownNameList[0];
        string allPath = FilePath + "/" + fileName;
        // ServerUrl is joined to the name with no separator, so it must already end with a slash.
        string serverPath = ServerUrl + fileName;
        WWW www = new WWW(serverPath);
        yield return www;
        if (www.isDone)
        {
            if (www.error == null)
            {
                byte[] www2 = www.bytes;
                if (www2.Length < 1)
                {
                    if (ErrorEvent != null)
                    {
                        ErrorEvent(fileName + "，当前图片下载数据长度为0");
                    }
                    yield break;
                }
                System.IO.File.WriteAllBytes(allPath, www2);
                DownComp(fileName, www.bytes); //下载成功
            }
            else
            {
                // When the .png request fails, the same name is tried as .jpg and saved under the
                // .jpg path. DownComp still gets the original .png name, so the list entry is
                // removed.
                string jpgServerPath = serverPath.Replace(".png", ".jpg");
                allPath = allPath.Replace(".png", ".jpg");
                www = new WWW(jpgServerPath);
                yield return www;
                if (www.isDone && www.error == null)  //利用www.bytes获取下载内容的byte流
                {
                    byte[] www2 = www.bytes;
                    if (www2.Length < 1)
                    {
                        if (ErrorEvent != null)
                        {
                            ErrorEvent(fileName + "，当前图片下载数据长度为0");
                        }
                        yield break;
                    }
                    System.IO.File.WriteAllBytes(allPath, www2);
                    DownComp(fileName, www.bytes); //下载成功
                }
                else
                {
                    if (ErrorEvent != null)
                    {
                        ErrorEvent(fileName + "，位置出现错误：" + www.error);
                    }
                }
            }
        }
        else
        {
            if (ErrorEvent != null)
            {
                ErrorEvent(fileName + "，没有下载完成");
            }
        }

        yield break;

    }
    /// <summary>
    /// 一项资源下载完成的处理方法
    /// </summary>
    /// <param name="fileName">资源文件名</param>
    /// <param name="fileByteArray">资源文件字节流</param>
    public void DownComp(string fileName, byte[] fileByteArray)
    {
        DownNameList.Remove(fileName);
        if (ResourceCompleteEvent != null)
        {
            // Progress counts finished names: with AllCount 4 and 3 left, 1 / 4 * 100 gives 25.
            // The sbyte cast holds because the value stays between 0 and 100.
            float currContent = AllCount - DownNameList.Count;
            float progress = (currContent / AllCount) * 100;
            ResourceCompleteEvent(fileName, fileByteArray, (sbyte)progress);
        }
        DownResource();
    }
    /// <summary>
    /// 停止下载
    /// </summary>
    /// <param name="isImmediately">是否立即停止</param>
    public void StopDownResource(bool isImmediately)
    {
        // Without isImmediately, the current download finishes; its DownComp then finds the list
        // empty and raises the all-complete event.
        DownNameList.Clear();
        if (isImmediately)
        {
            if (DownRoutine != null)
            {
                CoroutinesManager.Instance.StopCoroutine(DownRoutine);
            }
        }
    }
    /// <summary>
    /// 使用本地图片
    /// </summary>
    /// <returns></returns>
    private bool LoadLocal()
    {
        // The folder is created here on first use so Down can write into it.
        string fileName = DownNameList[0];
        string allPath = FilePath + "/" + fileName;
        if (!System.IO.Directory.Exists(FilePath))
        {
            System.IO.Directory.CreateDirectory(FilePath);
        }
        if (System.IO.File.Exists(allPath))
        {
            // A .png that exists but fails the completeness check is downloaded again. The .jpg
            // copy is checked only when no .png exists.
            if (!U.IsPictureComplete(allPath))
            {
                return false;
            }

            byte[] fileByteArray = U.ReadPNG(allPath);
            DownComp(fileName, fileByteArray);
            return true;
        }
        else
        {
            string tempAll = allPath.Replace(".png", ".jpg");
            if (System.IO.File.Exists(tempAll) && U.IsCompleteJPG(tempAll))
            {
                byte[] fileByteArray = U.ReadPNG(tempAll);
                DownComp(fileName, fileByteArray);
                return true;
            }
            return false;
        }
    }
}
