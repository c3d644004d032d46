/*
 * Holds one uploaded atlas (point pack) from the server. Its fields are the id, owner id and name,
 * type, upload count and date, deleted-point data and flower count. load copies every field from
 * an UploadAtlas_Struct. FtpThreadPointShopRun derives the picture names from AtlasId and
 * UploadNum.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointShopBean
{
    private long atlasId;
    private long roleId;
    private sbyte type;
    /// <summary>
    /// This is an sbyte, so at most 127 pictures. FtpThreadPointShopRun numbers spot pictures
    /// AtlasId + 1 through AtlasId + UploadNum, and the cover AtlasId + UploadNum + 1.
    /// </summary>
    private sbyte uploadNum;
    private int uploadDate;
    private string atlasName;
    private sbyte deletePointNum;
    /// <summary>
    /// 被删的点位包
    /// </summary>
    private List<long> deletePointList = new List<long>();
    private string roleName;
    private int flowerNum;

    public PointShopBean()
    {
    }

    public long AtlasId
    {
        get { return atlasId; }
        set { atlasId = value; }
    }

    public long RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }
    public sbyte Type
    {
        get { return type; }
        set { type = value; }
    }
    public sbyte UploadNum
    {
        get { return uploadNum; }
        set { uploadNum = value; }
    }
    public int UploadDate
    {
        get { return uploadDate; }
        set { uploadDate = value; }
    }

    public string AtlasName
    {
        get { return atlasName; }
        set { atlasName = value; }
    }
    public sbyte DeletePointNum
    {
        get { return deletePointNum; }
        set { deletePointNum = value; }
    }

    public List<long> DeletePointList
    {
        get { return deletePointList; }
        set { deletePointList = value; }
    }

    public string RoleName
    {
        get { return roleName; }
        set { roleName = value; }
    }

    public int FlowerNum
    {
        get { return flowerNum; }
        set { flowerNum = value; }
    }

    public void load(UploadAtlas_Struct uploadAtlasStruct)
    {
        atlasId = uploadAtlasStruct.AtlasId;
        roleId = uploadAtlasStruct.RoleId;
        type = uploadAtlasStruct.Type;
        uploadNum = uploadAtlasStruct.UploadNum;
        uploadDate = uploadAtlasStruct.UploadDate;
        atlasName = uploadAtlasStruct.AtlasName;
        deletePointNum = uploadAtlasStruct.DeletePointNum;
        // The list is assigned by reference, so this bean and the struct share one list object.
        deletePointList = uploadAtlasStruct.DeletePointList;
        roleName = uploadAtlasStruct.RoleName;
        flowerNum = uploadAtlasStruct.FlowerNum;

    }

}
