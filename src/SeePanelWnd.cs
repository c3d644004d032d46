/*
 * Shows another player's profile (name, signature, ID, sex icon and avatar), lets the viewer
 * follow or unfollow that player, and can switch to a feed of that player's updates. Callers set
 * roleId, selName, autograph, sex and isFollow before opening. OnOpen then binds the widgets,
 * fills them from those fields, wires the click handlers and sends an avatar request. SetHead and
 * showDynamic are public entry points that apply an avatar or the contents of noice once they are
 * available. Global.SeeOpenType selects which other windows HideAll, ShowAll and CloseAll act on,
 * and which type_active value is set before SeePersonalWnd opens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SeePanelWnd : Window<SeePanelWnd>
{
    public GameObject mDongtaiUI;

    public GameObject friendMessageItem;
    //信息动态Grid
    public GameObject mDongtaiGrid;

    public GameObject mFollowBtn;
    
    public GameObject mDynamic;

    public GameObject mSeePerBtn;

    public GameObject mSeeUI;

    /// <summary>
    /// Read by AddFollow and CancelFollow right after their requests are sent, and never written in
    /// this class. If nothing outside assigns it, it keeps its initial -1.
    /// </summary>
    public sbyte type = -1;

    public UISprite mSex;

    public UILabel mName;

    public UILabel mQianming;

    public UILabel mSeeId;

    private UILabel SelLabel;

    /// <summary>
    /// roleId, sex, autograph, isFollow and selName are read only by InitData during OnOpen.
    /// Changing them after the window is open does not refresh the labels.
    /// </summary>
    public long roleId;

    public sbyte sex;

    public string autograph;

    /// <summary>
    /// 1 means followed and drives the icon and label. CancelFollow writes 2, and InitData and
    /// FollowBtn_Click treat every value other than 1 as not followed.
    /// </summary>
    public sbyte isFollow;

    /// <summary>
    /// Emptied by Getall_Notice and rendered by showDynamic. Nothing in this class adds entries, so
    /// it must be filled from outside between the request and the showDynamic call.
    /// </summary>
    public List<FollowNotice_Struct> noice = new List<FollowNotice_Struct>();

    public string selName;

    /// <summary>
    /// Holds the most recent texture decoded by SetHead. Each decode replaces the reference with a
    /// new Texture2D.
    /// </summary>
    private Texture2D texture;

    //关注图片
    private GameObject mORSprite;

    public UISprite mFriendSex;

    public UILabel mFriendName;

    public UILabel mFriendQianming;

    public UITexture mFriendHead;

    private int _type;

    public override string PrefabName
    {

        get
        {
            return "SeePanelWnd";
        }
    }

    /// <summary>
    /// Init must run first, because InitData and BtnInit dereference the fields it assigns.
    /// </summary>
    protected override bool OnOpen()
    {
        Init();
        InitData();
        BtnInit();
        return base.OnOpen();
    }

    /// <summary>
    /// Binds every widget field by the child name passed to Control. This overwrites any value the
    /// public fields already held, so renaming a child object means changing its string here.
    /// </summary>
    void Init()
    {
        mSeeUI = Control("SeeUI");

        mQianming = Control("autographLabel").GetComponent<UILabel>();

        mSex = Control("SexSprite").GetComponent<UISprite>();

        mName = Control("SeeNameLabel").GetComponent<UILabel>();

        mSeeId = Control("IdLabel").GetComponent<UILabel>();
    
        mDongtaiUI = Control("DongtaiUI");

        mDongtaiGrid = Control("DongtaiGrid");

        mDynamic = Control("Dynamic").gameObject;

        mFollowBtn = Control("FollowBtn").gameObject;

        mSeePerBtn = Control("SeePerBtn").gameObject;

        SelLabel = Control("FollowBtnLabel").GetComponent<UILabel>();

        mORSprite = Control("ORSprite");

        mFriendQianming = Control("FriendautographName").GetComponent<UILabel>();

        mFriendSex = Control("FriendSexBtn").GetComponent<UISprite>();

        mFriendName = Control("FriendName").GetComponent<UILabel>();

        mFriendHead = Control("FriendPhoto").GetComponent<UITexture>();
    }

    /// <summary>
    /// Copies the caller-supplied profile fields into the labels and the sex sprite, then asks the
    /// server for the avatar.
    /// </summary>
    void InitData()
    {
        mName.text = selName;

        // Only an exactly empty string gets the fallback text. A null autograph compares unequal
        // to string.Empty, so it is assigned to the label as it is.
        if (autograph != string.Empty)
        {
            mQianming.text = autograph;
        }
        else
        {
            mQianming.text = "这个人很懒，所以没有签名！";
        }

        mSeeId.text = roleId.ToString();

        // The ORSprite icon and the prompt on the follow button always change together here and in
        // AddFollow and CancelFollow, so the two stay in step with isFollow.
        if (isFollow == 1)
        {
            mORSprite.SetActive(true);

            SelLabel.text ="点击头像取消关注";
        }
        else
        {

            mORSprite.SetActive(false);
            
            SelLabel.text = "点击头像关注玩家";
        }
       

        // Sex 1 selects haoyou_10. Any other value, including 0 or -1, selects haoyou_09.
        if (sex == 1)
        {
            mSex.spriteName = "haoyou_10";

        }
        else
        {
            mSex.spriteName = "haoyou_09";
        }
        // Only sends the request and does not wait. The avatar appears when SetHead is called, and
        // until then the follow button shows whatever texture it already had.
        GetHead();
    }

    void GetHead()
    {
        GetMatchPlayerHeadCTOS sk = new GetMatchPlayerHeadCTOS(roleId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, sk.getWriteData());
    }

    /// <summary>
    /// Puts the avatar on the follow button's UITexture, so the head image is also the follow
    /// toggle. A null or zero-length byte array falls back to U.getDefaultIcon(headerId); otherwise
    /// the bytes are decoded as an image.
    /// </summary>
    public void SetHead(sbyte headerId ,byte[] voiceArray)
    {
        if (voiceArray == null || voiceArray.Length < 1)
        {
            mFollowBtn.GetComponent<UITexture>().mainTexture = U.getDefaultIcon(headerId);
        }
        else
        {
            // The 120x128 RGB24 size is only a starting point, because Texture2D.LoadImage resizes
            // the texture to the decoded image.
            texture = new Texture2D(120, 128, TextureFormat.RGB24, false);
            texture.LoadImage(voiceArray);
            mFollowBtn.GetComponent<UITexture>().mainTexture = texture;
        }
    }

    /// <summary>
    /// The handlers are assigned with '=' rather than '+=', so opening the window again replaces
    /// the earlier handlers instead of stacking them.
    /// </summary>
    void BtnInit()
    {
        UIEventListener.Get(mFollowBtn).onClick = FollowBtn_Click;

        UIEventListener.Get(mDynamic).onClick = Dynamic_Click;

        UIEventListener.Get(mSeePerBtn).onClick = SeePerBtn_Click;

        // A click on the profile panel itself closes the window. A click on the feed panel goes
        // back to the profile instead.
        UIEventListener.Get(mSeeUI).onClick = BtnClose_Click;

        UIEventListener.Get(mDongtaiUI).onClick = DongtaiUI_Click;
 
    }

    void BtnClose_Click(GameObject go)
    {
        Close();
        Log4NetUitl.unityLog("按钮名称" + go.name);
    }

    #region 设置位置

    /// <summary>
    /// Reparents child under parent and resets its local scale to 1 and its position to the
    /// parent's origin. SetMessage relies on this to drop every feed row at the grid origin.
    /// </summary>
    void SetObjectPos(GameObject child, GameObject parent)
    {

        child.transform.parent = parent.transform;

        child.transform.localScale = Vector3.one;

        child.transform.localPosition = Vector3.zero;
    }

    #endregion

    #region 添加/取消关注

    //点击头像关注

    void FollowBtn_Click(GameObject go)
    {
        // Follows or unfollows based on the stored isFollow, not on a fresh server state. A second
        // click before the state changes sends the same request again.
        if (isFollow == 1)
        {
            CancelFollow();
          
        }
        else
        {
         
            AddFollow();
        }
      
    }

    /// <summary>
    /// With type left at its initial -1, a click sends AddFollowCTOS but no success message appears
    /// and isFollow stays unchanged.
    /// </summary>
    void AddFollow()
    {

       
        // The request is always sent. The on-screen state changes when type is above 0 (1 one-way,
        // 2 mutual).
        AddFollowCTOS sk = new AddFollowCTOS(roleId);

        LinkWriteOnlyPacket.writePacket(Player.Ip, sk.getWriteData());

        // When type is 0 (failure), the icon, label and isFollow stay unchanged even though the
        // request went out.
        if (type > 0)
        {

            mORSprite.SetActive(true);

            Window<MessageBoxWnd>.Instance.Show("关注成功", MessageBoxWnd.StyleExt.Alpha);
            
            SelLabel.text = "点击头像取消关注";

            isFollow = 1;
        }
       
    }

    //取消关注
    public void CancelFollow()
    {
        // The delete request goes out before type is checked, so the request is sent even when the
        // failure message is shown.
        DeleteFollowCTOS sk = new DeleteFollowCTOS(roleId);

        LinkWriteOnlyPacket.writePacket(Player.Ip, sk.getWriteData());

        // Only type 1 counts as success here. Every other value, including 2 and the initial -1,
        // takes the failure branch and leaves isFollow, the icon and the label unchanged.
        if(type == 1){
            mORSprite.SetActive(false);

            Window<MessageBoxWnd>.Instance.Show("取消关注成功", MessageBoxWnd.StyleExt.Alpha);
            
            SelLabel.text = "点击头像关注玩家";

            // 2 rather than 0 marks the unfollowed state. InitData treats any value other than 1
            // as not followed, so both read the same on screen.
            isFollow = 2;
            }
            else
        {

            Window<MessageBoxWnd>.Instance.Show("取消关注失败", MessageBoxWnd.StyleExt.Alpha);
            
            }
        
    }
    #endregion

    ///信息动态部分///
    #region 信息动态
    void Dynamic_Click(GameObject go)
    {
        // Clears noice and sends the feed request. The rest of this method only copies what the
        // profile panel already shows into the friend header of the feed panel, then swaps the two
        // panels.
        Getall_Notice();


        // Reads from the labels and the sprite filled by InitData rather than from the raw fields,
        // so the fallback signature text carries over as well.
        mFriendName.text = mName.text;

        mFriendSex.GetComponent<UISprite>().spriteName = mSex.spriteName;

        mFriendQianming.text = mQianming.text;

        sbyte sex = 0;

        if (mFriendSex.GetComponent<UISprite>().spriteName == "window_xinxi_icon_08")
        {
            sex = 1;
        }

        else
        {
            sex = 0;
        }

        // The feed header shares the same texture object as the follow button, taken as it is at
        // the moment of the click. A later SetHead does not update it.
        mFriendHead.mainTexture = mFollowBtn.GetComponent<UITexture>().mainTexture;

        mSeeUI.SetActive(false);
        
        mDongtaiUI.SetActive(true);
        
        

    }

    //动态显示
    public void showDynamic()
    {
       
        // An empty list shows only a notice. No rows are built, and the feed panel stays visible
        // with whatever rows it already holds.
        if (noice.Count != 0)
        {

           
            SetMessage(noice);
            
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("还没有任何动态", MessageBoxWnd.StyleExt.Alpha);
           


        }

        
    }

    //获取被关注动态

    void Getall_Notice()
    {

        // Clearing here drops entries left from an earlier view before the new request goes out.
        noice.Clear();

        long rolid = roleId;

        GetFollowSingleNoticeCTOS sk = new GetFollowSingleNoticeCTOS(rolid);

        LinkWriteOnlyPacket.writePacket(Player.Ip, sk.getWriteData());
    }

    //设置动态显示
    //动态消息列表

    public void SetMessage(List<FollowNotice_Struct>item)
    {


        Log4NetUitl.unityLog("aaaaaaaaaaaaaa");

        // Builds one row per entry from the FriendMessageUI resource. Each row's ID, Sex and Name
        // labels are filled because the click handlers later read them back through the button's
        // parent, so the see button must stay a direct child of the row root.
        for (int i = 0; i < item.Count; i++)
        {

            Log4NetUitl.unityLog("sadasdsadas"+i);

            // The field is overwritten on every pass and ends up holding the last row built.
            friendMessageItem = Instantiate(Resources.Load("FriendMessageUI")) as GameObject;

            SetObjectPos(friendMessageItem, mDongtaiGrid);

            // NowTime is converted to long before it is multiplied by 1000, so the product is
            // computed in 64 bits. For example, 1,700,000,000 × 1000 gives 1,700,000,000,000,
            // which is far above int's 2,147,483,647.
            DateTime time = U.ConvertIntDateTime((Convert.ToInt64(item[i].NowTime) * 1000));
            //时间显示
            friendMessageItem.transform.FindChild("FriendsTime").GetComponent<UILabel>().text =
                time.ToString();

            //ID显示
            friendMessageItem.transform.FindChild("ID").GetComponent<UILabel>().text = item[i].RoleId.ToString();
            
            //性别
            friendMessageItem.transform.FindChild("Sex").GetComponent<UILabel>().text = item[i].Sex.ToString();
            //玩家名字
            friendMessageItem.transform.FindChild("Name").GetComponent<UILabel>().text = item[i].RoleName;
            
            //查看按钮
            //上传关卡为挑战 其他都为查看
            GameObject seeBtn =
                friendMessageItem.transform.FindChild("SeeMessageBtn").gameObject;

            // Every row first gets SeeMessage_Click2. Type-4 rows replace it below, because
            // onClick is assigned rather than added to.
            UIEventListener.Get(seeBtn).onClick = SeeMessage_Click2;

            // The four localized suffixes are looked up again for every row, although they do not
            // depend on the entry.
            string headStr = "头像更新了";
            headStr = LocalizationUtil.getKey(headStr);
            string voiceStr = "语音更新了";
            voiceStr = LocalizationUtil.getKey(voiceStr);
            string lifeStr = "生活照更新了";
            lifeStr = LocalizationUtil.getKey(lifeStr);
            string levelStr = "自制关卡更新了";
            levelStr = LocalizationUtil.getKey(levelStr);

            //头像
            if (item[i].Type == 1)
            {
                // Each description is the role name followed by the suffix for its type. A Type
                // outside 1 to 4 leaves the prefab's own description text and the view handler.
                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text = item[i].RoleName + headStr;

                _type = 1;
            }

            //语音
            if (item[i].Type == 2)
            {
                _type = 2;
                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text = item[i].RoleName + voiceStr;

                
            }

            //生活照
            if (item[i].Type == 3)
            {

                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text = item[i].RoleName + lifeStr;

                _type = 3;
                
            }

            //自制关卡
            if (item[i].Type == 4)
            {


                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text = item[i].RoleName + levelStr;

                _type = 4;

                // The see button's own UILabel is relabelled, and its handler becomes the
                // challenge flow in SeeMessage_Click.
                seeBtn.GetComponent<UILabel>().text = "挑战";
                UIEventListener.Get(seeBtn).onClick = SeeMessage_Click;
            }
        }
        Log4NetUitl.unityLog("cccccccccccc");

        // Rows were all placed at the grid origin. NGUI's UIGrid is enabled only after every row
        // is parented, so that it arranges them.
        mDongtaiGrid.GetComponent<UIGrid>().enabled = true;
    }

    /// <summary>
    /// Starts a challenge against the row's player. It resets Player.Currentss and the checkpoint
    /// list, requests bag goods, stores the enemy ID and name, and then requests that player's
    /// uploads.
    /// </summary>
    void SeeMessage_Click(GameObject go)
    {
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();

        // ID comes from the row's ID label. SetMessage wrote it from RoleId.ToString, so
        // long.Parse below receives a decimal number.
        string ID = go.transform.parent.FindChild("ID").GetComponent<UILabel>().text;

        GetBagGoodsCTOS bag = new GetBagGoodsCTOS();

        LinkWriteOnlyPacket.writePacket(Player.Ip, bag.getWriteData());

        Player.EnemyId = long.Parse(ID);

        User.Attackname = go.transform.parent.FindChild("Name").GetComponent<UILabel>().text;

        GetUploadByRoleIdCTOS sk = new GetUploadByRoleIdCTOS(long.Parse(ID));

        LinkWriteOnlyPacket.writePacket(Player.Ip, sk.getWriteData());
        
    }

    /// <summary>
    /// Opens SeePersonalWnd for the player in the clicked row, with type_active 6 when SeeOpenType
    /// is 4 and 5 otherwise.
    /// </summary>
    void SeeMessage_Click2(GameObject go)
    {

        if (Global.SeeOpenType == 4)
        {
            AbsBehaviour<PublicMethod>.Instance.type_active = 6;
        }
        else{
            AbsBehaviour<PublicMethod>.Instance.type_active = 5;
        }

        User.Select_reiend_id = long.Parse(go.transform.parent.FindChild("ID").GetComponent<UILabel>().text);

        User.Friend_name = go.transform.parent.FindChild("Name").GetComponent<UILabel>().text;

        // The Sex label holds Sex.ToString, so sbyte.Parse only succeeds while that value fits in
        // an sbyte.
        User.Handle = sbyte.Parse(go.transform.parent.FindChild("Sex").GetComponent<UILabel>().text);

        Log4NetUitl.unityLog(User.Select_reiend_id + "选择ID" + User.Friend_name + "名称");

        // If SeePersonalWnd already exists, only the User fields change. This window and the
        // others stay visible and nothing is opened.
        if (!Window<SeePersonalWnd>.Exist)
        {
            this.Hide();
            HideAll();
            Window<SeePersonalWnd>.Instance.Open();
           
        } 
    }


    /// <summary>
    /// Opens SeePersonalWnd for the player shown in this window, using the stored roleId and sex
    /// rather than the row labels.
    /// </summary>
    void SeePerBtn_Click(GameObject go)
    {
        // HideAll has no case for SeeOpenType 4. For that value the block below closes
        // RankingListWnd, NewFriendsWnd and this window directly, instead of hiding them.
        HideAll();
        
        User.Select_reiend_id = roleId;

        User.Friend_name = mName.text;

        User.Handle = sex;

        Log4NetUitl.unityLog(User.Select_reiend_id + "选择ID");
        if (Global.SeeOpenType == 4)
        {
            AbsBehaviour<PublicMethod>.Instance.type_active = 6;
            if (Window<RankingListWnd>.Exist)
            {
                Window<RankingListWnd>.Instance.Close();
            }
            if (Window<NewFriendsWnd>.Exist)
            {
                Window<NewFriendsWnd>.Instance.Close();
            }
            this.Close();
        }
        else{
            AbsBehaviour<PublicMethod>.Instance.type_active = 5;
            this.Hide();
        }

        // Any existing SeePersonalWnd is closed before Open, so Open always runs against a closed
        // window after the User fields above were set.
        if (Window<SeePersonalWnd>.Exist)
        {
            Window<SeePersonalWnd>.Instance.Close();
        }
        Window<SeePersonalWnd>.Instance.Open();
    }

    #endregion

    /// <summary>
    /// Closes the windows tied to the current Global.SeeOpenType and then this window. Values with
    /// no case, such as 4, close only this window.
    /// </summary>
    public void CloseAll()
    {
        // CloseAll, HideAll and ShowAll use the same value-to-window mapping (for example, 10
        // covers UploadPointWnd, EditPointPacketWnd and PointShowListWnd). A new value has to be
        // added to all three, or the hide and show steps will not match.
        switch (Global.SeeOpenType)
        {
            case 1:
                if (Window<UserinformationWnd>.Exist)
                {
                    Window<UserinformationWnd>.Instance.Close();
                }

                if (Window<FlowerWnd>.Exist)
                {
                    Window<FlowerWnd>.Instance.Close();
                }

                break;
            case 2:
                if (Window<UploadRecordWnd>.Exist)
                {
                    Window<UploadRecordWnd>.Instance.Close();
                }
                if (Window<FlowerWnd>.Exist)
                {
                    Window<FlowerWnd>.Instance.Close();
                }
                break;
            case 3:
                if (Window<UserinformationWnd>.Exist)
                {
                    Window<UserinformationWnd>.Instance.Close();
                }
                break;
            case 5:
                if (Window<RankingListWnd>.Exist)
                {
                    Window<RankingListWnd>.Instance.Close();
                }
                break;
            case 6:
                if (Window<UploadPrintXinWnd>.Exist)
                {
                    Window<UploadPrintXinWnd>.Instance.Close();
                }
                break;
            case 7:
                if (Window<TeamWnd>.Exist)
                {
                    Window<TeamWnd>.Instance.Close();
                }
                break;
            case 8:
                if (Window<UploadPointWnd>.Exist)
                {
                    Window<UploadPointWnd>.Instance.Close();
                }
                break;
            case 9:
                if (Window<PointShopWnd>.Exist)
                {
                    Window<PointShopWnd>.Instance.Close();
                }
                break;
            case 10:
                if (Window<UploadPointWnd>.Exist)
                {
                    Window<UploadPointWnd>.Instance.Close();
                }
                if (Window<EditPointPacketWnd>.Exist)
                {
                     Window<EditPointPacketWnd>.Instance.Close();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Close();
                }
                break;
            case 11:
                if (Window<PointShopWnd>.Exist)
                {
                    Window<PointShopWnd>.Instance.Close();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Close();
                }
                break;
            case 12:
                if (Window<EditPointPacketWnd>.Exist)
                {
                    Window<EditPointPacketWnd>.Instance.Close();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Close();
                }
                break;
            case 13:
                if (Window<UploadWnd>.Exist)
                {
                    Window<UploadWnd>.Instance.Close();
                }
                break;
            case 14:
                if (Window<NewFriendsWnd>.Exist)
                {
                    Window<NewFriendsWnd>.Instance.Close();
                }
                break;
            case 15:
                if (Window<UploadPrintXinWnd>.Exist)
                {
                    Window<UploadPrintXinWnd>.Instance.Close();
                }
                if (Window<UploadHistoryWnd>.Exist)
                {
                    Window<UploadHistoryWnd>.Instance.Close();
                }
                break;
        }
        this.Close();
    }

    /// <summary>
    /// Hides, without closing, the windows tied to Global.SeeOpenType, so that ShowAll can bring
    /// the same set back. Each one is checked with Exist first, so a window that is already gone is
    /// skipped.
    /// </summary>
    private void HideAll()
    {

        switch (Global.SeeOpenType)
        {
            case 1:
                if (Window<UserinformationWnd>.Exist)
                {
                    Window<UserinformationWnd>.Instance.Hide();
                }

                if (Window<FlowerWnd>.Exist)
                {
                    Window<FlowerWnd>.Instance.Hide();
                }

                break;
            case 2:
                if (Window<UploadRecordWnd>.Exist)
                {
                    Window<UploadRecordWnd>.Instance.Hide();
                }
                if (Window<FlowerWnd>.Exist)
                {
                    Window<FlowerWnd>.Instance.Hide();
                }
                break;
            case 3:
                if (Window<UserinformationWnd>.Exist)
                {
                    Window<UserinformationWnd>.Instance.Hide();
                }
                break;
            case 5:
                if (Window<RankingListWnd>.Exist)
                {
                    Window<RankingListWnd>.Instance.Hide();
                }
                break;
            case 6:
                if (Window<UploadPrintXinWnd>.Exist)
                {
                    Window<UploadPrintXinWnd>.Instance.Hide();
                }
                break;
            case 7:
                if (Window<TeamWnd>.Exist)
                {
                    Window<TeamWnd>.Instance.Hide();
                }
                break;
            case 8:
                if (Window<UploadPointWnd>.Exist)
                {
                    Window<UploadPointWnd>.Instance.Hide();
                }
                break;
            case 9:
                if (Window<PointShopWnd>.Exist)
                {
                    Window<PointShopWnd>.Instance.Hide();
                }
                break;
            case 10:
                if (Window<UploadPointWnd>.Exist)
                {
                    Window<UploadPointWnd>.Instance.Hide();
                }
                if (Window<EditPointPacketWnd>.Exist)
                {
                    Window<EditPointPacketWnd>.Instance.Hide();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Hide();
                }
                break;
            case 11:
                if (Window<PointShopWnd>.Exist)
                {
                    Window<PointShopWnd>.Instance.Hide();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Hide();
                }
                break;
            case 12:
                if (Window<EditPointPacketWnd>.Exist)
                {
                    Window<EditPointPacketWnd>.Instance.Hide();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Hide();
                }
                break;
            case 13:
                if (Window<UploadWnd>.Exist)
                {
                    Window<UploadWnd>.Instance.Hide();
                }
                break;
            case 14:
                if (Window<NewFriendsWnd>.Exist)
                {
                    Window<NewFriendsWnd>.Instance.Hide();
                }
                break;
            case 15:
                if (Window<UploadPrintXinWnd>.Exist)
                {
                    Window<UploadPrintXinWnd>.Instance.Hide();
                }
                if (Window<UploadHistoryWnd>.Exist)
                {
                    Window<UploadHistoryWnd>.Instance.Hide();
                }
                break;
        }
    }

    /// <summary>
    /// Shows the same set of windows that HideAll hid for the current Global.SeeOpenType.
    /// </summary>
    public void ShowAll()
    {

      
        switch (Global.SeeOpenType)
        {
            case 1:
                if (Window<UserinformationWnd>.Exist)
                {
                    Window<UserinformationWnd>.Instance.Show();
                }

                if (Window<FlowerWnd>.Exist)
                {
                    Window<FlowerWnd>.Instance.Show();
                }

                break;
            case 2:
                if (Window<UploadRecordWnd>.Exist)
                {
                    Window<UploadRecordWnd>.Instance.Show();
                }
                if (Window<FlowerWnd>.Exist)
                {
                    Window<FlowerWnd>.Instance.Show();
                }
                break;
            case 3:
                if (Window<UserinformationWnd>.Exist)
                {
                    Window<UserinformationWnd>.Instance.Show();
                }
                break;
            case 5:
                if (Window<RankingListWnd>.Exist)
                {
                    Window<RankingListWnd>.Instance.Show();
                }
                break;
            case 6:
                if (Window<UploadPrintXinWnd>.Exist)
                {
                    Window<UploadPrintXinWnd>.Instance.Show();
                }
                break;
            case 7:
                if (Window<TeamWnd>.Exist)
                {
                    Window<TeamWnd>.Instance.Show();
                }
                break;
            case 8:
                if (Window<UploadPointWnd>.Exist)
                {
                    Window<UploadPointWnd>.Instance.Show();
                }
                break;
            case 9:
                if (Window<PointShopWnd>.Exist)
                {
                    Window<PointShopWnd>.Instance.Show();
                }
                break;
            case 10:
                if (Window<UploadPointWnd>.Exist)
                {
                    Window<UploadPointWnd>.Instance.Show();
                }
                if (Window<EditPointPacketWnd>.Exist)
                {
                    Window<EditPointPacketWnd>.Instance.Show();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Show();
                }
                break;
            case 11:
                if (Window<PointShopWnd>.Exist)
                {
                    Window<PointShopWnd>.Instance.Show();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Show();
                }
                break;
            case 12:
                if (Window<EditPointPacketWnd>.Exist)
                {
                    Window<EditPointPacketWnd>.Instance.Show();
                }
                if (Window<PointShowListWnd>.Exist)
                {
                    Window<PointShowListWnd>.Instance.Show();
                }
                break;
            case 13:
                if (Window<UploadWnd>.Exist)
                {
                    Window<UploadWnd>.Instance.Show();
                }
                break;
            case 14:
                if (Window<NewFriendsWnd>.Exist)
                {
                    Window<NewFriendsWnd>.Instance.Show();
                }
                break;
            case 15:
                if (Window<UploadPrintXinWnd>.Exist)
                {
                    Window<UploadPrintXinWnd>.Instance.Show();
                }
                if (Window<UploadHistoryWnd>.Exist)
                {
                    Window<UploadHistoryWnd>.Instance.Show();
                }
                break;
        }
        // Global.IsClose asks for this window to be closed once the others are visible again. The
        // flag is cleared after Close, so it applies to a single ShowAll call.
        if (Global.IsClose)
        {
            Close();
            Global.IsClose = false;
        }
    }

    /// <summary>
    /// Leaves the feed and returns to the profile panel. It removes the rows that SetMessage added,
    /// so the next visit does not show them twice.
    /// </summary>
    private void DongtaiUI_Click(GameObject go)
    {

        foreach(Transform t in  mDongtaiGrid.transform)
        {

            // The child named FriendXinXi is a fixed part of the grid and is kept. Destroying the
            // others while iterating the transform works because Unity defers Destroy until the
            // end of the frame.
            if (t.name != "FriendXinXi")
            {

                Destroy(t.gameObject);
            }
        }

        mDongtaiUI.SetActive(false);

        mSeeUI.SetActive(true);

    }
}
