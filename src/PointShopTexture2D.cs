using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Textures of one pack: the spot pictures by id, plus a single cover.
/// </summary>
public class PointShopTexture2D
{
    private PointShopBean pointShopBean;
    /// <summary>
    /// 当前点位包的封面图
    /// </summary>
    private Texture2D coverImage;

    private Dictionary<long, Texture2D> pointTextureDic = new Dictionary<long, Texture2D>();

    public PointShopTexture2D(PointShopBean pointShopBean)
    {
        this.pointShopBean = pointShopBean;
    }

    public void addpointTextureDic(int style, long pointId, Texture2D texture2d)
    {

        // Style 2 always replaces the cover. For spot pictures the first texture per id is kept
        // and a later one is destroyed.
        if (style == 2)
        {
            //上传茬子封面
            coverImage = texture2d;
            return;
        }
        //上传茬子
        if (pointTextureDic.ContainsKey(pointId))
        {
            UnityEngine.Object.Destroy(texture2d);
            return;
        }
        pointTextureDic.Add(pointId, texture2d);
    }

    public PointShopBean getPointShopBean()
    {
        return pointShopBean;
    }
    public Dictionary<long, Texture2D> getPointTextureDic()
    {
        return pointTextureDic;
    }

    public Texture2D getCoverImage()
    {
        return coverImage;
    }

    /// <summary>
    /// 清理文件路径和TEXTURE2D对象
    /// 这个需要放在窗口初始化的时候进行清理，因为在开始游戏的时候也需要进行查看
    /// </summary>
    public void clearPointTextureDic()
    {
        pointTextureDic.Clear();
    }
    /// <summary>
    /// 下载点位示例
    /// </summary>
    public void downPoint()
    {
        string uri = Global.getCoverDataPath();
        FtpThreadPointShopRun ftpFactoryRun = new FtpThreadPointShopRun(1, uri, pointShopBean);
        ThreadPoolManager.addThreadPool(ftpFactoryRun);
    }
}
