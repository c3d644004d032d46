/*
 * Loads one fetched point-shop picture from the local folder into a texture and hands it to the
 * view manager. FtpThreadPointShopRun creates one instance per picture and queues it with
 * ThreadQueueManager. execute later reads uri/picNames, builds the texture and passes it on with
 * the style, the picture number and the owning PointShopBean.
 */
using UnityEngine;


/// <summary>
/// 线程下载队列
/// </summary>
public class FtpThreadPointShopQueue : IThreadQueue
{
    private int style;
    private string picNames;
    private string uri;
    private long picName;
    PointShopBean pointShopBean;
    /// <summary>
    /// 下载队列
    /// </summary>
    /// <param name="picNames"></param>
    /// <param name="uri"></param>
    public FtpThreadPointShopQueue(int style, string picNames, long picName, string uri, PointShopBean pointShopBean)
    {
        this.style = style;
        this.picNames = picNames;
        this.uri = uri;
        this.picName = picName;
        this.pointShopBean = pointShopBean;
    }

    /// <summary>
    /// 添加成功的数据
    /// </summary>
    public void execute()
    {
        // Style 1 (spot pictures) and style 2 (cover) share this branch; addpointTextureDic uses
        // the style to decide where the texture goes.
        switch (style)
        {
            //上传茬子
            case 1:
            case 2:
                byte[] data = U.ReadPNG(uri + "/" + picNames);
                // If ReadPNG returns null or no bytes, no texture is created or passed on.
                if (data == null || data.Length < 1)
                {
                    return;
                }
                // LoadImage replaces the 400 by 600 starting size with the image's own size.
                Texture2D iconTex = new Texture2D(400, 600, TextureFormat.RGB24, false);
                iconTex.LoadImage(data);
                GlobalPointShopManager.getViewManager().addpointTextureDic(style, picName, pointShopBean, iconTex);
                break;
        }

    }
}
