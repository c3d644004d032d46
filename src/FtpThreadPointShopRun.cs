/*
 * Fetches the point-shop pictures of one PointShopBean over FTP into a local folder and queues
 * each one for texture loading. runs is the thread-pool entry: style 1 walks all uploaded spot
 * pictures, and style 2 fetches only the cover. Both create the folder if needed and skip the FTP
 * fetch when U.IsPictureComplete accepts the local file. Both then queue an
 * FtpThreadPointShopQueue with the same style, so a complete local copy is loaded without fetching
 * it again.
 */
using UnityEngine;

public class FtpThreadPointShopRun : IThreadRun
{
    private int style;
    /// <summary>
    /// 要下载文件的路径
    /// </summary>
    private string url;
    /// <summary>
    /// 要下载文件的名稱
    /// </summary>
    private string picName;
    PointShopBean pointShopBean;
    public FtpThreadPointShopRun(int style, string url, PointShopBean pointShopBean)
    {
        this.style = style;
        this.url = url;
        this.pointShopBean = pointShopBean;
    }

    /// <summary>
    /// 实现线程的实行
    /// </summary>
    /// <param name="stateInfo"></param>
    public void runs(object stateInfo)
    {
        switch (style)
        {
            //客户端下载茬子
            case 1:
                DownUploadPoitn(url, pointShopBean);
                break;
            //客户端同步封面
            case 2:
                DownUploadCover(url, pointShopBean);
                break;
        }
    }

    /// <summary>
    /// 客户端下载茬子
    /// </summary>
    /// <param name="uri">本地路径</param>
    /// <param name="pointShopBean"></param>
    public void DownUploadPoitn(string uri, PointShopBean pointShopBean)
    {
        // The atlas id as text names the remote folder given to FtpFactory and GetSingleFiles.
        string atlasId = pointShopBean.AtlasId + string.Empty;
        System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(uri);
        if (!dirInfo.Exists)
        {
            System.IO.Directory.CreateDirectory(uri);
        }
        long picName = 0;

        for (int i = 0; i < pointShopBean.UploadNum; i++)
        {
            // Picture numbers run from AtlasId + 1 to AtlasId + UploadNum. With AtlasId 10000 and
            // UploadNum 3 they are 10001, 10002 and 10003. The addition is numeric and happens
            // before the number becomes the .png name.
            picName = pointShopBean.AtlasId + i + 1;
            string picNames = picName + ".png";
            bool isUp = U.IsPictureComplete(uri + "/" + picNames);
            if (isUp == false)
            {
                FtpFactory ftp = new FtpFactory(Global.FtpUrl, "UploadPoint", atlasId, Global.FtpUser, Global.FtpPwd);
                if (null != ftp)
                {
                    ftp.GetSingleFiles(uri + "/", picNames, atlasId);
                }
            }
            // The picture is queued whether or not a fetch was made; the queue step creates no
            // texture if the file holds no data.
            FtpThreadPointShopQueue dle = new FtpThreadPointShopQueue(style, picNames, picName, uri, pointShopBean);
            //加入队列
            ThreadQueueManager.addHandleQueue(dle);
        }
    }
    /// <summary>
    /// 客户端同步封面
    /// </summary>
    /// <param name="uri"></param>
    /// <param name="pointShopBean"></param>
    public void DownUploadCover(string uri, PointShopBean pointShopBean)
    {
        string atlasId = pointShopBean.AtlasId + "";
        // The cover is numbered one past the last spot picture: AtlasId 10000 with UploadNum 3
        // gives 10004.png.
        long picName = pointShopBean.AtlasId + pointShopBean.UploadNum + 1;
        string picNames = picName + ".png";
        System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(uri);
        if (!dirInfo.Exists)
        {
            System.IO.Directory.CreateDirectory(uri);
        }
        bool isUp = U.IsPictureComplete(uri + "/" + picNames);

        if (isUp == false)
        {
            FtpFactory ftp = new FtpFactory(Global.FtpUrl, "UploadPoint", atlasId, Global.FtpUser, Global.FtpPwd);
            if (null != ftp)
            {
                ftp.GetSingleFiles(uri + "/", picNames, atlasId);
            }
        }
        FtpThreadPointShopQueue dle = new FtpThreadPointShopQueue(style, picNames, picName, uri, pointShopBean);
        //加入队列
        ThreadQueueManager.addHandleQueue(dle);
    }

}
