/*
 * Shows a notice with a title and body, and closes on confirm after doing one of three things:
 * opening the sign window, setting IsReceiveTaskSTOC.type to 2, or sending the reward request.
 * Call ShowDate after the window opens, because the labels are looked up in OnOpen.
 */
using UnityEngine;
public class NoticeWnd : Window<NoticeWnd>
{
    public UILabel mNoticel;
    public UILabel mTitleLabel;
    public GameObject mIbtnSure;
    public override string PrefabName
    {
        get
        {
            return "NoticeWnd";
        }
    }
    protected override bool OnOpen()
    {
        Init();
        return base.OnOpen();
    }
    void Init()
    {
        mNoticel = Control("NoticeLabel").GetComponent<UILabel>();
        mTitleLabel = Control("TitleLabel").GetComponent<UILabel>();
        mIbtnSure = Control("IbtnSure");
        UIEventListener.Get(mIbtnSure).onClick = delegate(GameObject go)
        {
            if (!Player.IsSign )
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
                //领取奖励
                //播领取奖励协议，关掉面板
                IsReceiveTaskCTOS.sendIsREceiverTaskCTOS();
            }
            Close(true);
        };
    }
    /// <summary>
    /// 加载公告数据
    /// </summary>
    public void ShowDate(string title,string noticel)
    {
        mTitleLabel.text = title;
        // The leading full-width spaces indent the first line of the notice body.
        mNoticel.text = "　　"+noticel;
    }
}
