/*
 * Runs FTP transfers for point packages on the thread pool and queues each result with
 * ThreadQueueManager as an FtpThreadPointQueue. Style 1 uploads a list of PNGs plus an optional
 * cover into a folder named after the atlas id, then queues one result carrying the success flag.
 * Style 2 downloads every file of a package into a local folder and queues one item per file. Both
 * directions use the same numbering: point files are atlas id + 1 upward, and the cover follows
 * the last point.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 上传或者下载茬点
/// </summary>
public class FtpThreadPointRun : IThreadRun
{
    // 上传茬点需要的参数
    private int style;
    private string url;
    private List<string> pointNameList;
    private long atlasIds;
    private string atlasName;
    private string coverName;
    private string picName;
    private PointBean pointBean;

    /// <summary>
    /// Upload setup, used by PlayerSelfPointManager.addSelfPointPacket; url is the local folder the
    /// point files are read from.
    /// </summary>
    public FtpThreadPointRun(int style, string url, long atlasIds, string atlasName, List<string> pointNameList, string coverName)
    {
        this.style = style;
        this.url = url;
        this.atlasIds = atlasIds;
        this.atlasName = atlasName;
        this.pointNameList = pointNameList;
        this.coverName = coverName;
    }


    public FtpThreadPointRun(int style, string url, PointBean pointBean)
    {
        this.style = style;
        this.url = url;
        this.pointBean = pointBean;
    }

    public void runs(object stateInfo)
    {
        switch (style)
        {
            case 1:
                bool isSucc = uploadPointFtp(url, atlasIds, pointNameList, coverName);
                // The cast keeps only the low byte, so a list of more than 127 entries wraps
                // negative; for example 130 becomes -126.
                FtpThreadPointQueue ftpThreadPointQueue = new FtpThreadPointQueue(style, isSucc, atlasIds, (sbyte)(pointNameList.Count), atlasName);
                ThreadQueueManager.addHandleQueue(ftpThreadPointQueue);
                break;
            case 2:
                DownUploadPoitn(url, pointBean);
                break;
            default:
                break;
        }
    }/**
* 下载对方的茬点包
*
*/
    public void DownUploadPoitn(string uri, PointBean pointBean)
    {
        string uploadDir = pointBean.AtlasId.ToString() + string.Empty;
        DirectoryInfo dir = new DirectoryInfo(uri);
        if (!dir.Exists)
        {
            // 如果文件夹不存在则创建之
            Directory.CreateDirectory(uri);
        }

        long pictureName = 0;
        // With more than one point, the loop also covers the cover file. For AtlasId 1000 and
        // AtlasNum 4 it fetches 1005 down to 1001; with AtlasNum 1 it fetches only 1001.
        int atlasNum = pointBean.AtlasNum;
        if (atlasNum > 1)
        {
            atlasNum = atlasNum + 1;
        }

        for (int i = atlasNum; i > 0; i--)
        {
            pictureName = pointBean.AtlasId + i;
            string name = pictureName.ToString() + ".png";

            // Files already complete on disk are not fetched again.
            bool isCom = U.IsPictureComplete(uri + "/" + name); 
            if (!isCom)
            {
                // Download errors are swallowed. The item below is still queued, and it simply
                // returns when the file cannot be read.
                try
                {
                    FtpFactory ftpFactory = new FtpFactory(Global.FtpUrl, "UploadPoint", uploadDir, Global.FtpUser, Global.FtpPwd);
                    if (ftpFactory != null)

                        ftpFactory.GetSingleFiles(uri + "/", name, uploadDir);

                }
                catch (Exception)
                {
                }
            }


            FtpThreadPointQueue ftpThreadPointQueue = new FtpThreadPointQueue(style, name, pictureName, uri, pointBean);
            ThreadQueueManager.addHandleQueue(ftpThreadPointQueue);

        }
    }

    /**
    * FTP上传图片
    *
    * @param uri
    * @return
    */
    public bool uploadPointFtp(string uri, long atlasIds, List<string> pointNameList, string coverName)
    {
        // Stops at the first failed put and returns false; files sent before that failure stay on
        // the server.
        bool isSucc = false;

        string uploadDir = atlasIds.ToString();
        FtpFactory ftpFactory = new FtpFactory(Global.FtpUrl, "UploadPoint", uploadDir, Global.FtpUser, Global.FtpPwd);
        if (ftpFactory == null)
        {
            return isSucc;
        }
        //资源包ID的文件夹
        if (ftpFactory.MakeDir(uploadDir))
        {
            for (int i = 0; i < pointNameList.Count; i++)
            {
                string pointLoad = uri;
                // A file whose name matches Global.ImgPath's file name is read from that path's
                // directory instead of from uri.
                if(pointNameList[i] == U.GetFileName(U.FormatDir(Global.ImgPath), true) ){
                    pointLoad = U.GetPathDir(U.FormatDir(Global.ImgPath));
                }

                // Points are named atlasIds+1, +2 and so on; for atlasIds 1000 and three names
                // this gives 1001.png to 1003.png.
                string name = (atlasIds + 1 + i).ToString() + ".png";
                if (!ftpFactory.PutSingleFiles(pointLoad + pointNameList[i], name))
                {
                    return isSucc;
                }
            }

            if (coverName != null)
            {
                string cUri = Global.getPersistentDataPath();
                uri = cUri + "/";
                // The cover is read from the persistent data path rather than from uri, unless it
                // matches Global.ImgPath. It takes the next number, 1004.png in that example,
                // which matches the id PointPackageTexture2D treats as the main texture.
                string name = (atlasIds + pointNameList.Count + 1).ToString() + ".png";
                //上传封面

                if( coverName == U.GetFileName(U.FormatDir(Global.ImgPath), true) )
                {
                    uri = U.GetPathDir(U.FormatDir(Global.ImgPath));
                }
                if (!ftpFactory.PutSingleFiles(uri + coverName, name))
                {
                    return isSucc;
                }
            }


            isSucc = true;
        }
        return isSucc;
    }
}
