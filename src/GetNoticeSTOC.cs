/*
 * Reads a flag and a counted notice list; a true flag shows the last notice, and a false one moves
 * on to the sign-in or task check.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetNoticeSTOC : LinkReadAndWritePacket
{
    private bool type;
    private int noticeListsize;
    private List<Notice_Struct> notice = new List<Notice_Struct>();
    public GetNoticeSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        type = readBoolean();
        noticeListsize = readInt();
        for (int i = 0; i < noticeListsize; i++)
        {
            var notices = new Notice_Struct();
            notices.toRead(this);
            notice.Add(notices);
        }
        logic();
    }

    public void logic()
    {
        // A true flag needs at least one notice, since index noticeListsize-1 is read; with 3
        // notices, entry 2 is shown.
        if (type)
        {
            Log4NetUitl.unityLog("公告");
            if (!Window<NoticeWnd>.Exist)
            {
                Window<NoticeWnd>.Instance.Open();
            }
            Window<NoticeWnd>.Instance.ShowDate(notice[noticeListsize-1].Title,notice[noticeListsize-1].Text);
            
        }else
        {
            // An unsigned player gets the sign window only when it is closed and
            // IsReceiveTaskSTOC.type is not 1, otherwise type becomes 2; a signed player sends the
            // task request instead.
            if (!Player.IsSign)
            {
                if (!Window<SignWnd>.Exist && IsReceiveTaskSTOC.type != 1)
                {
                    Window<SignWnd>.Instance.Open();
                }
                else
                {
                    IsReceiveTaskSTOC.type = 2;
                }
            }
            else
            {
                IsReceiveTaskCTOS.sendIsREceiverTaskCTOS();
            }
        }
    }
}
