/*
 * Holds one ladder row copied by id from LadderTableManager: the id, the point picture name, the
 * area chart picture name, the '|'-separated spot id list and disnum. Values are read once in the
 * constructor, and the setters change only this copy.
 */
using UnityEngine;

/// <summary>
/// 用于存储当前赛场的数据
/// </summary>
public class LadderBean
{
    private int id;
    private string pointPicture;
    private string areaChartPicture;
    private string pointIdList;
    private int disnum;
    public LadderBean(int id)
    {
        Ladder ladder = LadderTableManager.Instance.GetItem(id);
        this.id = id;
        pointPicture = ladder.picture;
        disnum = ladder.disnum;      
        areaChartPicture = ladder.tuJi;
        pointIdList = ladder.pointIdList;
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string PointPicture
    {
        get { return pointPicture; }
        set { pointPicture = value; }
    }

    public string AreaChartPicture
    {
        get { return areaChartPicture; }
        set { areaChartPicture = value; }
    }

    public string PointIdList
    {
        get { return pointIdList; }
        set { pointIdList = value; }
    }

    public int Disnum
    {
        get { return disnum; }
        set
        { disnum = value; }
    }
}
