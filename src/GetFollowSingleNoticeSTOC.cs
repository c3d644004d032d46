/*
 * Decodes a received list of friends' activity and hands that list to NewFriendsWnd and
 * SeePanelWnd, each only if it is open, then asks each window to show the activity.
 */
using System.Collections.Generic;

/**
 * 服务器通知客户端朋友动态    
 * 
 * @project_name 疾风之影
 * @version 1.0
 * @data 2013/11/18
 * @see javaBean.pack.client.GetFollowSingleNoticeSTOC.java
 */
public class GetFollowSingleNoticeSTOC : LinkReadAndWritePacket
{
    private int awardsize;

    private List<FollowNotice_Struct> goodslis_List = new List<FollowNotice_Struct>();

    public GetFollowSingleNoticeSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }
    public override void process()
    {
        awardsize = readInt();
        // The leading int sets how many FollowNotice_Struct records follow, and each record reads
        // itself through toRead(this); a count of zero or below reads none.
        for (int i = 0; i < awardsize; i++)
        {
            FollowNotice_Struct struct_tmp = new FollowNotice_Struct();
            struct_tmp.toRead(this);
            goodslis_List.Add(struct_tmp);
        }
        logic();
    }

    private void logic()
    {
        if (Window<NewFriendsWnd>.Exist)
        {
            Window<NewFriendsWnd>.Instance.noice = goodslis_List;
            Window<NewFriendsWnd>.Instance.SetDynamic();
        }
        if (Window<SeePanelWnd>.Exist)
        {
            Window<SeePanelWnd>.Instance.noice = goodslis_List;
            Window<SeePanelWnd>.Instance.showDynamic();
        }
    }
}
