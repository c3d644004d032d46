/*
 * Runs the mail window for a client that talks to a server over write-only request packets, whose
 * replies come back through the public methods here. Opening binds widgets by name and requests
 * the mail list, which arrives at SetData. SetData copies a row template into the mail grid once
 * per email and names each row with the email's id, so later lookups in allEmails find a row by
 * that name. Reading an email picks the detail button's single click handler, sending either a
 * claim or a delete. Replies to those requests refresh the rows, the shared emailMap and the
 * detail panel. The recipient picker requests the mutual-follow list once and then asks for each
 * friend's signature and head image in delayed batches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EmailWnd : Window<EmailWnd>
{

    //全部领取
    private GameObject mBtnEmailALL;
    //写信
    private GameObject mBtnWrite;
    //邮件列表grid
    private UIGrid mEmailMessage;
    //关闭
    private GameObject mBtnEmailClose;
    private UILabel mBtnEmailALLLabel;

    //邮件列表
    public Dictionary<long, Email_Struct> emailMap = new Dictionary<long, Email_Struct>();
    //邮件预设
    private GameObject mEmailMessageUI;

    //点击查看个信息
    //领取及删除
    private GameObject mSeeMessageUI;
    private GameObject mDelBtn;

    private UILabel mDelBtnLabel;
    private UILabel mSeeLabel;
    private UIGrid mAwardList;
    private UILabel mSeeItemLabel;

    private GameObject mSeeMessageCloseBtn;
    //私密信息
    private UILabel mSeeID;

    private GameObject mSeeType;
    /// <summary>
    /// Award slot transforms, read once from the award grid in Init. OpenSeeMessage fills slot i
    /// for reward i, and closing the detail panel hides every slot.
    /// </summary>
    private List<Transform> award = new List<Transform>();




    //写信相关
    private GameObject mWriteMessageUI;
    private UIInput mWriteMessageInput;

    private GameObject mWriteMessageBtn;
    public GameObject mWriteMessageCloseBtn;
    private GameObject mSeleBtn;
    public UILabel mSeleBtnLabel;
    public UILabel mSeleBtnLabel2;



    /// <summary>
    /// Recipient id for the write panel, where 0 means no one is chosen and sending is refused.
    /// Init and closing the write panel reset it to 0.
    /// </summary>
    public long SelPlayerID = 0;

    /// <summary>
    /// Server address copied from Player.Ip on open and used by most requests here. The head and
    /// signature requests read Player.Ip directly instead.
    /// </summary>
    private string url = string.Empty;//网址

    //关注
    public GameObject mSelUI;

    private GameObject mSelCloseBtn;
    private UIGrid mSelGrid;
    private GameObject mSelFriends;
    /// <summary>
    /// Stays true until the follow list has been requested once. After that, the select button
    /// reuses goodslis instead of asking the server again.
    /// </summary>
    private bool IsOneOpenF = true;
    /// <summary>
    /// Mutual follows (GroupId 3) collected by GetFriends. The list both builds the picker rows and
    /// drives the staggered signature and head requests.
    /// </summary>
    private List<Follow_Struct> goodslis = new List<Follow_Struct>();
    /// <summary>
    /// A value of 1 or 2 picks which message mDelSel shows, and the value is reset to 0 once that
    /// message is shown.
    /// </summary>
    public sbyte selBtnType = 0;
    /// <summary>
    /// Rows under the picker grid, read after they are built. SetHead and SetAu search these rows
    /// by GameObject name.
    /// </summary>
    private List<Transform> fri = new List<Transform>();
    /// <summary>
    /// Id that mDelSel passes to ShowDel for removal.
    /// </summary>
    public long Selid;

    public override string PrefabName
    {
        get
        {
            return "EmailWnd";
        }
    }



    protected override bool OnOpen()
    {

        url = Player.Ip;
        // Init must run before BtnClickInit because the handlers are attached to the objects that
        // Init looks up.
        Init();
        BtnClickInit();
        return base.OnOpen();
    }

    private void Init()
    {

        mBtnEmailClose = Control("BtnClose");
        mBtnEmailALL = Control("BtnEmailALL");
        mBtnWrite = Control("BtnWrite");
        mEmailMessage = Control("EmailMessage").GetComponent<UIGrid>();
        mBtnEmailALLLabel = Control("BtnEmailALLLabels").GetComponent<UILabel>();
        mEmailMessageUI = Control("EmailMessageUI");
        //邮件详情
        mSeeMessageUI = Control("SeeMessageUI");
        mDelBtn = Control("DelBtn");
        mDelBtnLabel = Control("DelBtnLabel").GetComponent<UILabel>();
        mSeeLabel = Control("SeeLabel").GetComponent<UILabel>();
        mAwardList = Control("AwardList").GetComponent<UIGrid>();
        award = mAwardList.GetChildList();

        mSeeItemLabel = Control("SeeItemLabel").GetComponent<UILabel>();
        mSeeMessageCloseBtn = Control("SeeMessageCloseBtn");
        mSeeID = Control("SeeID").GetComponent<UILabel>();
        mSeeType = Control("SeeType").gameObject;
        //写信
        mWriteMessageUI = Control("WriteMessageUI");
        mWriteMessageInput = Control("WriteMessageInput").GetComponent<UIInput>();
        mWriteMessageBtn = Control("WriteMessageBtn");
        mWriteMessageCloseBtn = Control("WriteMessageCloseBtn");
        mSeleBtn = Control("SeleBtn");
        mSeleBtnLabel = Control("SeleBtnLabel").GetComponent<UILabel>();
        mSeleBtnLabel2 = Control("SeleBtnLabel2").GetComponent<UILabel>();
        //选择玩家
        mSelUI = Control("SelUI");
        mSelCloseBtn = Control("SelCloseBtn");
        mSelGrid = Control("SelGrid").GetComponent<UIGrid>();
        mSelFriends = Control("SelFriends");
        // Friend-picker state is reset on every open, so a reopened window requests the follow
        // list again on the first select click.
        IsOneOpenF = true;
        goodslis.Clear();
        SelPlayerID = 0;

        // Sent last, after all widgets are bound, because the reply is delivered to SetData, which
        // needs the grid and row template.
        OpenEmail();//请求服务器
    }
    /// <summary>
    /// 请求服务器邮件列表
    /// </summary>
    private void OpenEmail()
    {
        GetEmailCTOS mOpenEmail = new GetEmailCTOS();
        LinkWriteOnlyPacket.writePacket(url, mOpenEmail.getWriteData());
    }
    /// <summary>
    /// 各种按钮的点击事件
    /// </summary>
    private void BtnClickInit()
    {
        UIEventListener.Get(mBtnEmailClose).onClick = mBtnmEmailCloseClick;
        UIEventListener.Get(mBtnEmailALL).onClick = mBtnEmailALLClick;
        UIEventListener.Get(mBtnWrite).onClick = mBtnWriteClick;

        UIEventListener.Get(mSeeMessageCloseBtn).onClick = mSeeMessageCloseBtnClick;
        //点击关闭按钮事件


        UIEventListener.Get(mSeleBtn).onClick = mSeleBtnClick;//选择好友
        UIEventListener.Get(mWriteMessageCloseBtn).onClick = mWriteMessageCloseBtnClick;//写信界面关闭按钮
        UIEventListener.Get(mWriteMessageBtn).onClick = mWriteMessageBtnClick; //发送信件

        UIEventListener.Get(mSelCloseBtn).onClick = mSelCloseBtnClick;//玩家列表关闭按钮
    }
    /// <summary>
    ///  开启写信界面
    /// </summary>
    /// <param name="go"></param>
    private void mBtnWriteClick(GameObject go)
    {
        mWriteMessageUI.SetActive(true);
    }

    /// <summary>
    /// 选择好友,打开列表
    /// </summary>
    /// <param name="go"></param>
    private void mSeleBtnClick(GameObject go)
    {

        // On the first click this only sends the request, and the panel opens later when the reply
        // reaches GetFriends. On later clicks an empty goodslis shows a message box, and otherwise
        // the already built panel is shown again.
        if (IsOneOpenF)
        {
            OpenFollowListCTOS fos = new OpenFollowListCTOS();
            LinkWriteOnlyPacket.writePacket(url, fos.getWriteData());
            IsOneOpenF = false;
        }
        else
        {
            if (goodslis.Count == 0)
            {
                Window<MessageBoxWnd>.Instance.Show("对不起你还没有互相关注的好友", MessageBoxWnd.StyleExt.Alpha);
            }
            else
            {
                mSelUI.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Copies the mSelFriends template once per entry in goodslis under mSelGrid, then reads the
    /// grid's children into fri and starts the delayed info chain in GetFrInfo2.
    /// </summary>
    private void OpenFriends()
    {
        mSelUI.SetActive(true);
        for (int i = 0; i < goodslis.Count; i++)
        {

            GameObject prefab = UnityEngine.Object.Instantiate(mSelFriends) as GameObject;
            SetObjectPos(prefab, mSelGrid.gameObject);
            // If the template lacks the SelFriends component it is added here, so the GetComponent
            // call below always finds one.
            if (prefab.GetComponent<SelFriends>() == null)
            {
                prefab.AddComponent<SelFriends>();
            }
            SelFriends messageInfo = prefab.GetComponent<SelFriends>();
            messageInfo.SetData(goodslis[i]);
        }
        mSelGrid.enabled = true;
        fri = mSelGrid.GetChildList();//获取列表
        DelayDo.DelayDoWithTime("获取签名", GetFrInfo2, 0.3f);
    }

    /// <summary>
    /// Reply handler for a head image. It compares each row's name with roleId.ToString() and hands
    /// the bytes to the first match; an id with no matching row is ignored.
    /// </summary>
    public void SetHead(long roleId, byte[] headerArray)
    {
        for (int i = 0; i < fri.Count; i++)
        {
            if (fri[i].gameObject.name == roleId.ToString())
            {
                SelFriends seefriends = fri[i].gameObject.GetComponent<SelFriends>();
                seefriends.SetPhoto(headerArray);
                break;
            }
        }
    }
    /// <summary>
    /// Reply handler for a signature. It uses the same name match as SetHead and stops at the first
    /// matching row.
    /// </summary>
    public void SetAu(long roleId, string autograph)
    {
        for (int i = 0; i < fri.Count; i++)
        {
            if (fri[i].gameObject.name == roleId.ToString())
            {
                SelFriends seefriends = fri[i].gameObject.GetComponent<SelFriends>();
                seefriends.SetAut(autograph);
                break;
            }
        }
    }

    /// <summary>
    /// Appends entries whose GroupId is 3 without clearing the list first. For example, five
    /// follows of which two have GroupId 3 produce two rows. With no matches the picker stays
    /// closed and a message box is shown.
    /// </summary>
    public void GetFriends(List<Follow_Struct> friend)
    {

        for (int i = 0; i < friend.Count; i++)
        {
            if (friend[i].GroupId == 3)
            {
                goodslis.Add(friend[i]); //取出互相关注的朋友
            }
        }
        if (goodslis.Count == 0)
        {
            Window<MessageBoxWnd>.Instance.Show("对不起你还没有互相关注的好友", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            OpenFriends();
        }
    }
    /// <summary>
    /// Sends one head request per friend in goodslis, and does nothing when the list is empty.
    /// </summary>
    private void GetFrInfo1()
    {
        if (goodslis.Count != 0)
        {
            for (int i = 0; i < goodslis.Count; i++)
            {
                GetHead(goodslis[i].FollowId);
            }
        }
        return;
    }
    /// <summary>
    /// Sends one signature request per friend. When it reaches the last index it schedules
    /// GetFrInfo1 0.3 seconds later, so signatures go out first and heads follow.
    /// </summary>
    private void GetFrInfo2()
    {
        if (goodslis.Count != 0)
        {
            for (int i = 0; i < goodslis.Count; i++)
            {
                GetAu(goodslis[i].FollowId);
                if (i == goodslis.Count - 1)
                {
                    DelayDo.DelayDoWithTime("获取头像", GetFrInfo1, 0.3f);
                }
            }
        }
        return;
    }

    private void GetHead(long id)
    {
        // Unlike the other requests, the head and signature requests pass true as a third argument
        // and send to Player.Ip.
        GetOpenHeadCTOS Getopenheadcs = new GetOpenHeadCTOS(6, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, Getopenheadcs.getWriteData(), true);
    }
    private void GetAu(long id)
    {
        GetOpenAutographCTOS Gopenautogcs = new GetOpenAutographCTOS(4, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, Gopenautogcs.getWriteData(), true);
    }
    /// <summary>
    /// 关闭选则玩家列表
    /// </summary>
    /// <param name="go"></param>
    private void mSelCloseBtnClick(GameObject go)
    {
        mSelUI.SetActive(false);
    }
    /// <summary>
    /// 关闭写信界面
    /// </summary>
    /// <param name="go"></param>
    public void mWriteMessageCloseBtnClick(GameObject go)
    {
        // Resets the text, the recipient, the select button's label and the second label, so the
        // next time the panel opens it starts empty.
        mWriteMessageInput.value = string.Empty;
        SelPlayerID = 0;
        mSeleBtnLabel.text = "选择好友";
        mSeleBtnLabel2.gameObject.SetActive(false);
        mWriteMessageUI.SetActive(false);
    }
    /// <summary>
    /// 点击发送按钮，向服务器发送信息
    /// </summary>
    /// <param name="go"></param>
    private void mWriteMessageBtnClick(GameObject go)
    {
        // The recipient is checked before the text, so a message with neither set reports only the
        // missing recipient.
        if (SelPlayerID == 0)
        {
            Window<MessageBoxWnd>.Instance.Show("请选择收信人！", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        if (mWriteMessageInput.value == string.Empty)
        {
            Window<MessageBoxWnd>.Instance.Show("请输入内容！", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        //写信完成
        string tit = "来自"+Player.Name+"一封信";
        // The title embeds Player.Name inside fixed text, and the body is the raw input value.
        SendEmailCTOS maddmessage = new SendEmailCTOS(SelPlayerID, tit, mWriteMessageInput.value);
        LinkWriteOnlyPacket.writePacket(url, maddmessage.getWriteData());
    }
    /// <summary>
    /// 请求服务器成功返回，将邮件列表设置到界面上
    /// </summary>
    public void SetData(Dictionary<long, Email_Struct> emailMap)
    {
        // An empty map only shows a message box and creates no rows. Otherwise each row is named
        // with its key's decimal string, which ShowDel and EmailShow match against.
        if (emailMap.Count == 0)
        {
            Window<MessageBoxWnd>.Instance.Show("没有邮件！", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            foreach (var item in emailMap)
            {
                GameObject prefab = UnityEngine.Object.Instantiate(mEmailMessageUI) as GameObject;
                SetObjectPos(prefab, mEmailMessage.gameObject);
                if (prefab.GetComponent<EmailMessagesWnd>() == null)
                {
                    prefab.AddComponent<EmailMessagesWnd>();
                }
                EmailMessagesWnd messageInfo = prefab.GetComponent<EmailMessagesWnd>();
                messageInfo.SetData(item.Value, item.Key);
                prefab.name = item.Key.ToString();
            }
            GetAllE();
        }
    }
    /// <summary>
    /// Children of the mail grid, refreshed by GetAllE after rows are added or removed.
    /// </summary>
    List<Transform> allEmails = new List<Transform>();
    private void GetAllE()
    {
        mEmailMessage.enabled = true;
        this.allEmails = mEmailMessage.GetChildList();
    }

    /// <summary>
    /// 打开查看邮件html详情界面
    /// </summary>
    /// <param name="memails">邮件</param>
    public void OpenSeeMessage(Email_Struct memails)
    {
        mSeeItemLabel.text = memails.EmailTitle;
        mSeeLabel.text = memails.EmailText;
        mSeeID.text = memails.EmailId.ToString();
        mAwardList.gameObject.SetActive(false);

        Email_Struct email_St = new Email_Struct();
        foreach (KeyValuePair<long, Email_Struct> struc in emailMap)
        {
            if (struc.Key == memails.EmailId)
            {
                email_St = struc.Value;
            }
        }

        // Type 1 has no award section. Opening it while unread (State 0) sends a mark-read
        // request, and the button deletes.
        if (email_St.Type == 1)
        {
            if (email_St.State == 0)
            {
                Email(email_St.EmailId);
            }
            mDelBtnLabel.text = "删除";
            mSeeType.SetActive(false);
            GetClick(1);
        }
        else
        {
            if (email_St.goodslist_struct_List.Count > 0)
            {
                mAwardList.gameObject.SetActive(true);
                // Rewards fill the slots in order, and mSeeType is shown only when the email
                // carries goods.
                for (int i = 0; i < email_St.goodslist_struct_List.Count; i++)
                {
                    ItemBase item = Singleton<ItemBaseManager>.Instance.GetItem(email_St.goodslist_struct_List[i].Itemid);
                    award[i].gameObject.SetActive(true);
                    award[i].gameObject.GetComponent<UISprite>().spriteName = item.Icon;
                    award[i].FindChild("AwardNameLabel").GetComponent<UILabel>().text = item.Name;
                    award[i].FindChild("AwardNumLabel").GetComponent<UILabel>().text = " X " + email_St.goodslist_struct_List[i].ItemNum;
                }

                mSeeType.SetActive(true);
            }
            else
            {
                mSeeType.SetActive(false);
            }
            // An unread email with AwardSize above 0 gets the claim handler. An unread email
            // without awards is marked read and gets delete. A read email always gets delete.
            if (email_St.State == 0)
            {
                if (email_St.AwardSize > 0)
                {
                    mDelBtnLabel.text = "领取";
                    GetClick(2);
                }
                else
                {
                    Email(email_St.EmailId); //查看未读消息就认为是已读
                    mDelBtnLabel.text = "删除";
                    GetClick(1);
                }
            }
            else
            {
                mDelBtnLabel.text = "删除";
                GetClick(1);
            }
        }
        mSeeMessageUI.SetActive(true);
    }

    /// <summary>
    /// Replaces the detail button's single onClick delegate, so only one action is bound at a time:
    /// 1 means delete and any other value means claim.
    /// </summary>
    private void GetClick(int type)
    {
        if (type == 1)
        {
            UIEventListener.Get(mDelBtn).onClick = mDelBtnClick1;
        }
        else
        {
            UIEventListener.Get(mDelBtn).onClick = mDelBtnClick2;
        }
    }

    private void mDelBtnClick1(GameObject go)
    {
        // The id comes back from the mSeeID label set by OpenSeeMessage. Closing the detail panel
        // clears that label but also unbinds this handler.
        long emailId = long.Parse(mSeeID.text);

        DeleteEmailCTOS dele = new DeleteEmailCTOS(emailId);
        LinkWriteOnlyPacket.writePacket(url, dele.getWriteData());
    }
    /// <summary>
    /// Handles a removal result. On success it shows the message matching selBtnType and resets it
    /// to 0, then removes Selid through ShowDel. On failure it does nothing.
    /// </summary>
    public void mDelSel(bool isSuccess)
    {
        if (isSuccess)
        {
            if (selBtnType == 1)
            {
                Window<MessageBoxWnd>.Instance.Show("接受关注成功！", MessageBoxWnd.StyleExt.Alpha);
                selBtnType = 0;
            }
            else if (selBtnType == 2)
            {
                Window<MessageBoxWnd>.Instance.Show("拒绝关注成功！", MessageBoxWnd.StyleExt.Alpha);
                selBtnType = 0;
            }
            ShowDel(isSuccess, Selid);
        }
    }
    /// <summary>
    /// Closes the detail panel, destroys the first row whose name equals id, refreshes allEmails,
    /// and drops id from emailMap. When isSu is false nothing changes.
    /// </summary>
    public void ShowDel(bool isSu, long id)
    {
        if (isSu)
        {
            mSeeMessageCloseBtnClick(mSeeMessageCloseBtn);
            for (int i = 0; i < allEmails.Count; i++)
            {
                if (allEmails[i].gameObject.name == id.ToString())
                {
                    allEmails[i].parent = null;
                    UnityEngine.Object.Destroy(allEmails[i].gameObject);
                    break;
                }
            }
            // The row is detached before Destroy, so the refreshed list no longer contains the
            // destroyed row this frame.
            GetAllE();
            if (emailMap.ContainsKey(id))
            {
                emailMap.Remove(id);
            }
        }
    }

    /// <summary>
    /// Claiming sends the same single-email request as marking read, and its reply arrives at
    /// EmailShow.
    /// </summary>
    private void mDelBtnClick2(GameObject go)
    {
        long emailId = long.Parse(mSeeID.text);
        Email(emailId);

    }

    private void mSeeMessageCloseBtnClick(GameObject go)
    {
        // Clears the labels, hides the award slots and unbinds the button, so a stale id cannot be
        // sent after the panel closes.
        mSeeItemLabel.text = string.Empty;
        mSeeLabel.text = string.Empty;
        mSeeID.text = string.Empty;
        foreach (Transform item in award)
        {
            item.gameObject.SetActive(false);
        }
        mAwardList.gameObject.SetActive(false);
        UIEventListener.Get(mDelBtn).onClick = null;
        mSeeMessageUI.SetActive(false);
    }
    /// <summary>
    /// 全部领取邮件匹配按钮
    /// </summary>
    /// <param name="go"></param>
    private void mBtnEmailALLClick(GameObject go)
    {
        // Type 1 asks to claim all mail, and the id 0 is sent because no single email is targeted.
        EmailCTOS emailcs = new EmailCTOS(1, 0);
        LinkWriteOnlyPacket.writePacket(url, emailcs.getWriteData());
    }
    /// <summary>
    /// Type 2 acts on one email and is used both for claiming and for marking an email read.
    /// </summary>
    public void Email(long emailId)
    {
        EmailCTOS emailcs = new EmailCTOS(2, emailId);
        LinkWriteOnlyPacket.writePacket(url, emailcs.getWriteData());
    }

    /// <summary>
    /// 关闭邮件界面
    /// </summary>
    /// <param name="go"></param>
    private void mBtnmEmailCloseClick(GameObject go)
    {
        // If any email in emailMap still has State 0, it sets Player.EmailRedDot to false and
        // calls Emailreddot once, because the loop breaks on the first match. It then closes this
        // window and shows the start window.
        foreach (var item in emailMap)
        {
            if (item.Value.State == 0)
            {
                Player.EmailRedDot = false;
                Window<GameStartWnd>.Instance.Emailreddot();
                break;
            }
        }
        Close(true);
        Window<GameStartWnd>.Instance.Show();
    }
    private void SetObjectPos(GameObject child, GameObject parent)
    {
        //父子关系/坐标/旋转/缩放
        child.transform.parent = parent.transform;
        // The scale is reset to one and the local position to zero after reparenting.
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }



    /// <summary>
    /// Reply to an EmailCTOS request. For type 1 with goods it shows the rewards, then closes and
    /// reopens the window, so OnOpen requests a fresh list. An empty type 1 reply only shows a
    /// message.
    /// </summary>
    public void EmailShow(int type, long emailId, List<GoodsList_Struct> emailList)
    {
        if (type == 1)
        {
            if (emailList.Count > 0)
            {
                Window<HintAwardWnd>.Instance.RewardShowNext(emailList);
                Close(true);
                Window<EmailWnd>.Instance.Open();
            }
            else
            {
                Window<MessageBoxWnd>.Instance.Show("没有可领取邮件！", MessageBoxWnd.StyleExt.Alpha);
            }
        }
        else
        {
            //领取邮件中的物品
            if (emailList.Count != 0)
            {
                Window<HintAwardWnd>.Instance.RewardShowNext(emailList);
            }
            foreach (var item in emailMap)
            {
                if (item.Key == emailId)
                {
                    // Sets State to 1 on the matching map entry, so the close handler no longer
                    // counts this email as unread.
                    item.Value.State = 1;
                }
            }
            for (int i = 0; i < allEmails.Count; i++)
            {
                if (allEmails[i].gameObject.name == emailId.ToString())
                {
                    EmailMessagesWnd email = allEmails[i].gameObject.GetComponent<EmailMessagesWnd>();
                    // Chooses between ShowNull2 and ShowNull1 by comparing the row's button label
                    // with a fixed string.
                    if (email.mSeeBntLabel.text == "阅读")
                    {
                        email.ShowNull2();
                    }
                    else
                    {
                        email.ShowNull1();
                    }
                }
            }
            // The detail panel is closed only if it is showing, which avoids clearing labels on a
            // hidden panel.
            if (mSeeMessageUI.activeSelf)
            {
                mSeeMessageCloseBtnClick(mSeeMessageCloseBtn);
            }
        }
    }

}
