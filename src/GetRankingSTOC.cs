/*
 * Decodes a ranking list of up to 127 entries keyed by rank number. It hands the list and its type
 * to RankingListWnd, calling setMyRank before updateRankList.
 */
using System.Collections.Generic;

public class GetRankingSTOC : LinkReadAndWritePacket
{
    sbyte type;
    sbyte rankingsize;
    public Dictionary<int, RankingData_Struct> allRankDataMap = new Dictionary<int, RankingData_Struct>();
    public GetRankingSTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        type = readByte();
        rankingsize = readByte();
        for (int i = 0; i < rankingsize; i++)
        {
            RankingData_Struct rankdata = new RankingData_Struct();//添加数据进去
            rankdata.readRankData(this);
            // Dictionary.Add throws ArgumentException when two entries share a RankNum, which
            // stops process before logic runs.
            allRankDataMap.Add(rankdata.RankNum ,rankdata);
        }
        logic();
    }
    public void logic()
    {
        Window<RankingListWnd>.Instance.setMyRank(allRankDataMap, type);
        Window<RankingListWnd>.Instance.updateRankList(allRankDataMap, type, rankingsize);
    }

}
