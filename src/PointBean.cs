/// <summary>
/// Holds one atlas entry: two ids, holder and atlas names, a flower count and a byte atlas number,
/// each behind a plain get/set property. load copies all six values from a GetAtlas_Struct,
/// overwriting anything set before.
/// </summary>
public class PointBean
{
    private long atlasId;

    private long holderId;

    private string holderName;

    private string atlasName;

    private int flowerNum;

    private sbyte atlasNum;

    public PointBean()
    {
    }

    public long AtlasId
    {
        get { return atlasId; }
        set { atlasId = value; }
    }

    public long HolderId
    {
        get { return holderId; }
        set { holderId = value; }
    }

    public string HolderName
    {
        get { return holderName; }
        set { holderName = value; }
    }

    public string AtlasName
    {
        get { return atlasName; }
        set { atlasName = value; }
    }

    public int FlowerNum
    {
        get { return flowerNum; }
        set { flowerNum = value; }
    }

    public sbyte AtlasNum
    {
        get { return atlasNum; }
        set { atlasNum = value; }
    }

    /// <summary>
    /// The strings are assigned by reference, but .NET strings are immutable, so neither object can
    /// alter them for the other.
    /// </summary>
    public void load(GetAtlas_Struct getAtlasStruct)
    {
        atlasId = getAtlasStruct.AtlasId;
        holderId = getAtlasStruct.HolderId;
        holderName = getAtlasStruct.HolderName;
        atlasName = getAtlasStruct.AtlasName;
        flowerNum = getAtlasStruct.FlowerNum;
        atlasNum = getAtlasStruct.AtlasNum;
    }
}
