/*
 * Runs the friends window. On open it sends a load-friend-list request to the address in
 * Player.Ip, finds its child controls by name, and builds one row per entry in goodslist under the
 * first list. It then attaches the button handlers. The rows come from goodslist and
 * energyCountMap as they are at that moment, because nothing in this class reads a reply. Handlers
 * switch between the friend and recommended lists and between the friends and add-friend panels,
 * and they send add, delete and recommend packets. A delete waits for a confirmation box, whose
 * event calls DesGameobj with the row saved at click time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Script.IO.Event;

class FriendsWnd : Window<FriendsWnd> {


    public int OpenNow;
    public GameObject friendsUI;
    public GameObject addFriendsUI;
    /// <summary>
    /// True while the first list is the one in view; BtnFriendsRecommendClick uses it to decide
    /// which list to show next.
    /// </summary>
    public bool isMyfriend = false;
    public GameObject mNowFriendsLabel;
    /// <summary>
    /// Shown in NowFriendsLabel by LoadFriend; this class only reads it.
    /// </summary>
    public int awardsize = 0;
    public sbyte size = 0;
    //建立好友列表
    public GameObject mFriendsList1;//好友列表
    public GameObject mFriendsList2;//推荐列表
    public GameObject mBtnAddFriends;
    public GameObject mAddFriendsUI;
    public GameObject mBtnReturn;
    public GameObject mBtnSearch;



    public GameObject mBtnList;
    public GameObject mLableList;

    public GameObject mBtnFriendsRecommend;//好友推荐
    public GameObject mFriendsRecommend;
    public bool  isBtnMyFriends = true;
    public bool isBtnAddFriends;
    public bool isBtnFriendsRecommend = false;
    public bool isFriendsRecommend = false;


    public GameObject mBtnClose;
    public GameObject mBtnAddClose;
    public UIInput mInput;

    public GameObject mBtnAdd;
    public GameObject mDele;
    public GameObject mLike;

    public GameObject mBtnOneClickAway;
    public GameObject mBtnSCSprite;
    public string friendName;
    public long id;
    public GameObject mIDLable;

    public long myID;

    GameObject friendPhoto;
    public GameObject friendItem;

    /// <summary>
    /// The delete button clicked last; DesGameobj reads it later, when the confirmation event
    /// arrives.
    /// </summary>
    private GameObject _onCklickGameObject;

    private List<GameObject> friend2 = new List<GameObject>();
   

    /// <summary>
    /// Like buttons of the built rows, found by their unique names; one-click giving walks this
    /// list.
    /// </summary>
    private List<GameObject> obj = new List<GameObject>();
    public List<Friend_Struct> goodslist = new List<Friend_Struct>();
    /// <summary>
    /// Entries whose RoleID matches a friend's id mark that friend's like button as already given.
    /// </summary>
    public List<EnergyCount_Strutct> energyCountMap = new List<EnergyCount_Strutct>();


    private string url = string.Empty;
    public override string PrefabName
    {
        get
        {
            return "FriendsWnd";
        }

    }

    /// <summary>
    /// url must be set before the request is sent. Init must run before BtnInit, because BtnInit
    /// attaches handlers to the controls Init finds.
    /// </summary>
    protected override bool OnOpen()
    {
        url = Player.Ip;
        LoadFriendListCTOS send = new LoadFriendListCTOS();
        LinkWriteOnlyPacket.writePacket(url, send.getWriteData());  
        Init();
        BtnInit();      
        return base.OnOpen();
    }

    

    /// <summary>
    /// Finds each control by its child name, then calls LoadFriend, which needs mNowFriendsLabel
    /// and mFriendsList1 to be set already.
    /// </summary>
    private void Init()
    {

        mBtnSCSprite = Control("BtnSCSprite");
        friendsUI = Control("FriendsUI");
        addFriendsUI = Control("AddFriendsUI");
        mBtnOneClickAway = Control("BtnOneClickAway");

        mInput = Control("Input").GetComponent<UIInput>();
        mBtnSearch=Control("BtnSearch");
       

        mIDLable = Control("MyIDLabel");
        mNowFriendsLabel = Control("NowFriendsLabel");
        mBtnClose = Control("BtnClose");
        mBtnAddClose = Control("BtnAddClose");
        //按钮
        

        mFriendsRecommend = Control("FriendsRecommend");
        mBtnReturn = Control("BtnReturn");
        mFriendsList1 = Control("FriendsList1");
        mFriendsList2 = Control("FriendsList2");
        mBtnAddFriends = Control("BtnAddFriends");
        mBtnFriendsRecommend = Control("BtnFriendsRecommend");
        mAddFriendsUI = Control("AddFriendsUI");

        mLableList = Control("LableList");
        mBtnList = Control("BtnList");

        LoadFriend();
    }
    private void BtnInit()
    {
        UIEventListener.Get(mBtnSCSprite).onClick = BtnSCSpriteClick;
        UIEventListener.Get(mBtnOneClickAway).onClick = BtnOneClickAwayClick;
        UIEventListener.Get(mBtnAddFriends).onClick = BtnAddFriendsClick;
        UIEventListener.Get(mBtnReturn).onClick = BtnReturnClick;
        UIEventListener.Get(mBtnSearch).onClick = BtnSearchClick;
        // Both close buttons share one handler.
        UIEventListener.Get(mBtnClose).onClick = BtnCloseClick;
        UIEventListener.Get(mBtnAddClose).onClick = BtnCloseClick;
        UIEventListener.Get(mBtnFriendsRecommend).onClick = BtnFriendsRecommendClick;
        

    }


    private void BtnSCSpriteClick(GameObject go)
    {
       mInput.value=string.Empty;
    }

    public void BtnAddFriendsClick(GameObject go)
    {

        addFriendsUI.SetActive(true);
        friendsUI.SetActive(false);


        Control("UIAnimation").transform.parent.gameObject.GetComponent<Animation>().Play();

        mIDLable.GetComponent<UILabel>().text = myID.ToString();
    }
    /// <summary>
    /// Cycles the lists. The first press, with friends shown and no recommendation yet, sends the
    /// request and hides the first list. The next press shows the first list again. Later presses
    /// swap the lists directly, because isFriendsRecommend stays true and no new request is sent.
    /// </summary>
    public void BtnFriendsRecommendClick(GameObject go)
    {

        if (isMyfriend == true)
        {
            if (isFriendsRecommend == false)
            {
                isMyfriend = false;
                RecommendFriendCTOS send = new RecommendFriendCTOS();
              
                LinkWriteOnlyPacket.writePacket(url, send.getWriteData());
                RecommendFriend();
            }
            else
            {
                isMyfriend = false;
                mFriendsList1.SetActive(false);
                mFriendsList2.SetActive(true);
            }
           
        }
        else
        {
            mFriendsList1.SetActive(true);
            mFriendsList2.SetActive(false);
            isMyfriend = true;
        }

    }
    public void BtnReturnClick(GameObject go)
    {
        addFriendsUI.SetActive(false);
        friendsUI.SetActive(true);
    }
    /// <summary>
    /// Input such as "abc" or an empty box returns without sending anything. Input "123" sends an
    /// add request with a null name and id 123.
    /// </summary>
    public void BtnSearchClick(GameObject go)
    {

        long friendId;
        if (!long.TryParse(mInput.value, out friendId))
        {
            return;
        }
        AddFriendCTOS send = new AddFriendCTOS(null, friendId);
        LinkWriteOnlyPacket.writePacket(url, send.getWriteData());

    }





    //加入好友列表
    public void LoadFriend()
    {
        //拉取数据显示列表
        isMyfriend = true;
        // Kept so BtnAddFriendsClick can show it on the add panel.
        myID = Player.RoleID;
        mNowFriendsLabel.GetComponent<UILabel>().text = awardsize.ToString();
        if (isBtnMyFriends == true)
        {
            for (int i = 0; i < goodslist.Count; i++)
            {

                // Each row is a fresh copy of the "Friends" resource, named Friends0, Friends1 and
                // so on, so that row lookups by name are unique.
                friendItem = UnityEngine.Object.Instantiate(Resources.Load("Friends")) as GameObject;
                UIEventListener.Get(friendItem).onClick = FriendItemClick;
                friendItem.name = "Friends" + i;
                SetObjectPos(friendItem, mFriendsList1);
                mDele = friendItem.transform.Find("BtnDisLike").gameObject;
                mLike = friendItem.transform.Find("Btnlike").gameObject;
                // Renaming gives each row's like button a unique name, so the lookup below finds
                // this row's button within the first list.
                mLike.name = "Btnlike" + i;

                obj.Add(Control("Btnlike" + i, mFriendsList1));
                UIEventListener.Get(mLike).onClick = BtnLikeClick;
               

                // A matching entry marks the button as given and turns off its collider so it
                // can't be clicked. The button is still added to obj.
                for (int j = 0; j < energyCountMap.Count; j++)
                {
                    if (goodslist[i].FriendId == energyCountMap[j].RoleID)
                    {
                        mLike.GetComponentInChildren<UILabel>().text = "已赠送";
                        mLike.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                UIEventListener.Get(mDele).onClick = BtnDeleClick;

                // Friend rows hide their add button; BtnAddClick reads the Name label next to such
                // a button.
                friendItem.transform.Find("BtnAdd").gameObject.SetActive(false);
                friendItem.transform.FindChild("Name").GetComponent<UILabel>().text = goodslist[i].FriendName.ToString();
                friendItem.transform.Find("IDLabel").GetComponent<UILabel>().text = goodslist[i].FriendId.ToString();


                friendPhoto = friendItem.transform.Find("Photo").gameObject;  

                // With no image bytes, FriendHeader 1 picks window_xinzhu_32 and any other value
                // picks window_xinzhu_31. Otherwise the bytes are decoded into the texture, and
                // LoadImage sets its size from the image.
                if (goodslist[i].HeaderArraySize == 0)
                {
                    if (goodslist[i].FriendHeader == 1)
                    {
                        Texture2D texture2D = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;

                        friendPhoto.GetComponent<UITexture>().mainTexture = texture2D;
                    }
                    else
                    {
                        Texture2D texture2D = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;

                        friendPhoto.GetComponent<UITexture>().mainTexture = texture2D;
                    }
                }
                else
                {
                    Texture2D texture2D = new Texture2D(200, 200, TextureFormat.ARGB32, false);
                    texture2D.LoadImage(goodslist[i].HeaderArray);
                    friendPhoto.GetComponent<UITexture>().mainTexture = texture2D;
                }
                
            }

        }


    }

    /// <summary>
    /// The row's own labels are the source of the id and name handed to User. The window hides, and
    /// SeePersonalWnd is opened only when it does not exist yet.
    /// </summary>
    public void FriendItemClick(GameObject go)
    {
        User.Select_reiend_id = long.Parse(go.transform.FindChild("IDLabel").GetComponent<UILabel>().text);
        User.Friend_name = go.transform.FindChild("Name").GetComponent<UILabel>().text;
        Window<FriendsWnd>.Instance.Hide();
        if (!Window<SeePersonalWnd>.Exist)
        {
            Window<SeePersonalWnd>.Instance.Open();
        }
    }

    public void RecommendFriend()
    {

        mFriendsList1.SetActive(false);
        isFriendsRecommend = true;
        // The grid is turned back on each time rows change under a list.
        mFriendsList2.GetComponent<UIGrid>().enabled = true;

    }

    /// <summary>
    /// Reparents the row and resets its scale and local position, so the parent grid alone decides
    /// where it goes.
    /// </summary>
    void SetObjectPos(GameObject child, GameObject parent)
    {
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }

    public void BtnCloseClick(GameObject go)
    {
        

        Close(true);
        Window<GameStartWnd>.Instance.Show();
      
        // Logs the name of the button used, since two buttons share this handler.
        Log4NetUitl.unityLog("按钮名称" + go.name, null);
    }

    //添加好友消息
    /// <summary>
    /// 添加好友。
    /// </summary>
    /// <param name="go">Go.</param>

    public void BtnAddClick(GameObject go)
    {

        // The friend's name is read from the sibling Name label of the clicked button. The request
        // then goes out with id 0, and the row is destroyed.
        friendName = go.transform.parent.Find("Name").GetComponent<UILabel>().text;

        AddFriendCTOS send = new AddFriendCTOS(friendName, 0);
        LinkWriteOnlyPacket.writePacket(url, send.getWriteData());
        UnityEngine.Object.Destroy(go.transform.parent.gameObject);
        mFriendsList2.GetComponent<UIGrid>().enabled = true;
    }

    //择删好友消息
    public void BtnDeleClick(GameObject go)
    {
        // The row is remembered here because deletion only happens in DesGameobj, after the
        // message box of type 1007 raises DeletFriedEvent.
        _onCklickGameObject = go;
        EventManager.Ins.addEventListener(EventManager.DeletFriedEvent, DesGameobj);
        Window<MessageBoxWnd>.Instance.Showtype("是否删除", 1007);


    }
    /// <summary>
    /// Takes the id from the remembered row and sends the delete request. Like buttons in that row
    /// are dropped from obj before the row is destroyed, so one-click giving never touches a
    /// destroyed button.
    /// </summary>
    private void DesGameobj(Assets.Script.IO.Event.EventW evt)
    {
        id = long.Parse(_onCklickGameObject.transform.parent.Find("IDLabel").GetComponent<UILabel>().text);
        DeleteFriendCTOS send = new DeleteFriendCTOS(id);
        LinkWriteOnlyPacket.writePacket(url, send.getWriteData());
        obj.RemoveAll(like => like.transform.parent == _onCklickGameObject.transform.parent);
        UnityEngine.Object.Destroy(_onCklickGameObject.transform.parent.gameObject);
        mFriendsList1.GetComponent<UIGrid>().enabled = true;
    }

    //赠送精力
    public void BtnLikeClick(GameObject go)
    {

        // Stores the friend id from the row and marks the button as given, with its collider off.
        id = long.Parse(go.transform.parent.Find("IDLabel").GetComponent<UILabel>().text);
        go.GetComponentInChildren<UILabel>().text = "已赠送";
        go.GetComponent<BoxCollider>().enabled = false;
      
    }


    /// <summary>
    /// Marks every tracked like button, including ones already marked.
    /// </summary>
    public void BtnOneClickAwayClick(GameObject go)
    {
        for (int i = 0; i < obj.Count; i++)
        {
            obj[i].GetComponentInChildren<UILabel>().text = "已赠送";
            obj[i].GetComponent<BoxCollider>().enabled = false;
        }

    }
}
