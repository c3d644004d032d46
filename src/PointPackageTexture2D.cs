/*
 * Holds the textures of one package (point images keyed by id, plus a separate main texture) and
 * classifies the package for refView. ViewSelfPointManager creates one of these per atlas id and
 * feeds it each downloaded image.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointPackageTexture2D
{
    private PointBean pointBean;
    private Dictionary<long, Texture2D> pointTextureDic = new Dictionary<long, Texture2D>();
    private Texture2D mainTexture;


    public PointPackageTexture2D(PointBean pointBean)
    {
        this.pointBean = pointBean;
    }

    public void addpointTextureDic(long pointId, Texture2D texture2d)
    {
        // The first texture for an id is kept, and later ones for the same id are dropped.
        if (pointTextureDic.ContainsKey(pointId))
        {
            return;
        }

        // The id after the last point is the cover: for AtlasId 1000 and AtlasNum 4 that is 1005.
        // It is stored as mainTexture, not in the dictionary.
        if (pointBean.AtlasId + pointBean.AtlasNum + 1 == pointId)
        {
            mainTexture = texture2d;
            return;
        }

        pointTextureDic.Add(pointId, texture2d);
    }

    public PointBean getPointBean()
    {
        return pointBean;
    }

    public Dictionary<long, Texture2D> getPointTextureDic()
    {
        return pointTextureDic;
    }

    public Texture2D getPointMainTexture()
    {
        return mainTexture;
    }

    /**
* 确定的需要刷新资源包类型    type 可以为 1,2,3
* 1 自己创建单个茬点
* 2 自己的茬点包
* 3 他人的茬点包
*
* @cost byte
*/
    public byte getShowType()
    {
        if (pointBean.HolderId == Player.RoleID && pointBean.AtlasName == "单个茬点")
        {
            return 1;
        }
        else if (pointBean.HolderId == Player.RoleID && pointBean.AtlasName != "单个茬点")
        {
            return 2;
        }
        else if (pointBean.HolderId != Player.RoleID)
        {
            return 3;
        }

        return 0;
    }
}
