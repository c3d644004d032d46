/*
 * Shop window with three tabs of goods. OnOpen first checks a level gate. When it passes,
 * InitTransform finds the fixed controls and wires the buttons, UpdateNow copies the player's
 * currencies into labels, and UpdateAllGoods clones one row per visible Shopping entry into one of
 * three lists; the prop tab is then selected. Tab clicks show one list, hide the other two and
 * restyle the tab buttons. Closing returns to whichever windows Global.IsOpenGame names, and a
 * phone/address panel and a detail panel sit over the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShoppingWnd : Window<ShoppingWnd>
{
    /// <summary>
    /// 固定的控件
    /// </summary>
	private UILabel mMoneyLab;	//金币
    private GameObject mMoneyBrn;//兑换金币
    private UILabel mDiamondLab;//钻石
    private GameObject mDianmondBtn;//购买钻石
    private UILabel mLeafLab;   //树叶
    /// <summary>
    /// mSingleGoods and mDiBan are templates cloned by copyAGoods: the first once per row, the
    /// second on alternate rows.
    /// </summary>
    private GameObject mSingleGoods;//购买对象
    private GameObject mDiBan;//单个商品的底板
    private UIGrid mGrid;//
    public UISprite mDaoJuBtn;//砖石大分栏
    public UISprite mZuanShiBtn;//道具大分栏   有奖励的兑换物品
    public UISprite mYeZiBtn;//硬资币大分栏  金币
    private UILabel mDaoJuBtnLabel;
    public UILabel mZuanShiBtnLabel;
    private UILabel mYeZiBtnLabel;
	/// <summary>
	/// Label colour of unselected tabs: RGB 16, 83, 169 out of 255, fully opaque.
	/// </summary>
	private Color btnBlue = new Color(16f/255f,83f/255f, 169f/255f, 1f);

    private GameObject mCloseBtn;
    private GameObject mSignBtn;
	
    /// <summary>
    /// 购买后输入手机界面
    /// </summary>
    public GameObject mPhoneUI;
    public UIInput mPhoneUIInput;
    public GameObject mOKBtn;
    public GameObject mClosePhoneUIBtn;
    public UISprite mNeedSprite;
    public UILabel mNeedLabel;
    public UISprite mGetSprite;
    public UILabel mGetLabel;
    public UILabel mGetName;
    private GameObject mBackPanel;
    /// <summary>
    /// 动态的控件
    /// </summary>
    List<GameObject> propList = new List<GameObject>();
    /// <summary>
    /// propList, this list and YeZiList hold the rows built by UpdateAllGoods for classA 4, -1 and
    /// 3; showGoods toggles each one as a group.
    /// </summary>
    List<GameObject> diamondList = new List<GameObject>();
    List<GameObject> YeZiList = new List<GameObject>();
    /// <summary>
    /// 兑换物品详情
    /// </summary>
    private GameObject mDetailPanel;
    private UILabel mContent;
    public override string PrefabName
	{
		get { return "ShoppingWnd"; }
	}
    /// <summary>
    ///  使用道具先检查权限
    /// </summary>
    /// <returns></returns>
    protected override bool OnOpen()
    {
        // When the gate fails, the window closes and GameStartWnd is shown with a message naming
        // the required level. base.OnOpen still runs, but the controls are never looked up, so
        // InitData and the tabs are skipped.
        if (!ManagerClass<OpenLevelManager>.Instance.OpenLevel(44))
        {
            Close(true);
            Window<GameStartWnd>.Instance.Show();
            string str = string.Format("商城将于Lv.{0}开放", ManagerClass<OpenLevelManager>.Instance.GetOpenLevel(44));
            Window<MessageBoxWnd>.Instance.Show(str, MessageBoxWnd.StyleExt.Alpha);
            return base.OnOpen();
        }
        // InitTransform must precede InitData, which writes to the labels and grid that
        // InitTransform finds.
        InitTransform();
        InitData();
        return base.OnOpen();
       
    }

    /// <summary>
    /// 初始化对象信息
    /// </summary>
	private void InitTransform()
	{

		mMoneyLab = Control("MoneyLabel").GetComponent<UILabel>();
		mMoneyBrn = Control ("AddMoneySprite");
		mDiamondLab = Control("GodLabel").GetComponent<UILabel>();
		mDianmondBtn = Control("AddGodSprite");
        mLeafLab = Control("LeafLabel").GetComponent<UILabel>();

        mSingleGoods = Control("SingleGoods");
        mDiBan = Control("DiBan");
		mGrid = Control("GoodsTable").GetComponent<UIGrid>();

        mCloseBtn = Control("CloseBtn");
        // Starts hidden; InitBtnList wires its click and hands it to PublicMethod.Delay with a
        // one-second argument.
        mCloseBtn.SetActive(false);
        mSignBtn = Control("SignBtn");

        mDaoJuBtn = Control("DaoJuBtn").GetComponent<UISprite>();//砖石大分栏
        mDaoJuBtnLabel = mDaoJuBtn.transform.FindChild("Label1").GetComponent<UILabel>();
        mZuanShiBtn = Control("ZuanShiBtn").GetComponent<UISprite>();//道具大分栏   有奖励的兑换物品
        mZuanShiBtnLabel = mZuanShiBtn.transform.FindChild("Label1").GetComponent<UILabel>();
        mYeZiBtn = Control("YeZiBtn").GetComponent<UISprite>();//硬资币大分栏
        mYeZiBtnLabel = mYeZiBtn.transform.FindChild("Label1").GetComponent<UILabel>();

        // The detail panel is the control named BackBtn; InitBtnList makes a click on it hide the
        // panel again.
        mDetailPanel = Control("BackBtn");
        mContent = Control("Content").GetComponent<UILabel>();

        mPhoneUI= Control("PhoneUI");
        mPhoneUIInput = Control("PhoneUIInput").GetComponent<UIInput>();
        mOKBtn = Control("OKBtn");
        mClosePhoneUIBtn = Control("ClosePhoneUIBtn");
        mNeedLabel = Control("NeedLabel").GetComponent<UILabel>();
        mNeedSprite = Control("NeedSprite").GetComponent<UISprite>();
        mGetLabel = Control("GetLabel").GetComponent<UILabel>();
        mGetSprite = Control("GetSprite").GetComponent<UISprite>();
        mGetName = Control("GetName").GetComponent<UILabel>();
        mBackPanel = Control("BackPanel");

		InitBtnList();
	}
    /// <summary>
    /// 显示输入手机号界面
    /// </summary>
    /// <param name="name"></param>
    /// <param name="number"></param>
    /// <param name="getName"></param>
    /// <param name="getNumber"></param>
    public void showPhone(string name, int number, string getName, int getNumber, string getNameText)
    {
        // Shows the panel and fills in the cost and the reward, so a number of 3 renders as X3. No
        // request is sent here.
        mPhoneUI.SetActive(true);
        mNeedSprite.spriteName = name;
        mNeedLabel.text = "X" + number;
        mGetSprite.spriteName = getName;
        mGetLabel.text = "X" + getNumber;
        mGetName.text = getNameText;
    }
    /// <summary>
    /// 添加 关闭输入手机号界面
    /// </summary>
    /// <param name="go"></param>
    public void ClosePhoneUI(GameObject go)
    {
        // Undoes showPhone and restores the input's prompt text and empty value, so the next
        // showPhone starts clean.
        mPhoneUI.SetActive(false);
        mNeedSprite.spriteName = string.Empty;
        mNeedLabel.text = null;
        mGetSprite.spriteName = string.Empty;
        mGetLabel.text = null;
        mGetName.text = null;
        mPhoneUIInput.label.text = "请输入收件人姓名和地址，格式为：姓名：XXX 地址：XXX";
        mPhoneUIInput.value = null;
    }
	private void InitBtnList()
	{   
		PublicMethod.Instance.StartCoroutine(PublicMethod.Instance.Delay(mCloseBtn, 1f));
		UIEventListener.Get(mCloseBtn).onClick = CloseBtn;

        UIEventListener.Get(mSignBtn).onClick = (go) =>
        {
            // The sign button closes the shop before opening SignWnd rather than stacking the two.
            Close(true);
            Window<SignWnd>.Instance.Open();
        };
        
        UIEventListener.Get(mZuanShiBtn.gameObject).onClick = ZuanShiBtnClick;
        UIEventListener.Get(mYeZiBtn.gameObject).onClick = YeZiBtnClick;
        UIEventListener.Get(mDaoJuBtn.gameObject).onClick = DaoJuBtnClick;

        UIEventListener.Get(mMoneyBrn).onClick =MoneyBrnBtn;
        UIEventListener.Get(mDianmondBtn).onClick = DianmondBtnBtn;
        UIEventListener.Get(mDetailPanel).onClick = (go) =>
        {
            mDetailPanel.SetActive(false);
        };

        UIEventListener.Get(mClosePhoneUIBtn).onClick = ClosePhoneUI; 
	}

    private void DianmondBtnBtn(GameObject go)
    {
        // The diamond shortcut just switches to the ZuanShi tab.
        ZuanShiBtnClick(mZuanShiBtn.gameObject);
    }

	private void MoneyBrnBtn(GameObject go)
	{
        // Closes the shop and brings GameStartWnd back, showing an existing one or opening a new
        // one. It then opens ExchangeWnd unless it already exists.
        Close(true);
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.Show();
        }
        else
        {
            Window<GameStartWnd>.Instance.Open();
        }
		if(!Window<ExchangeWnd>.Exist)
		{
		    Window<ExchangeWnd>.Instance.Open();
        }
    }
    
    /// <summary>
    /// 初始化已有商品信息
    /// </summary>
    private void InitData()
    {
        // Currency labels come first, then the rows, then the prop tab, so the first view has prop
        // rows visible and the other two lists hidden.
        UpdateNow();
        UpdateAllGoods();
        DaoJuBtnClick(null);
    }
    /// <summary>
    /// 砖石大分栏
    /// </summary>
    /// <param name="go"></param>
    public void ZuanShiBtnClick(GameObject go)
    {
        showGoods(false, true,false);
        BtnSprite(1);

    }
    /// <summary>
    /// 道具大分栏
    /// </summary>
    /// <param name="go"></param>
    private void DaoJuBtnClick(GameObject go)
    {
        showGoods(true,false,false);
        BtnSprite(2);
    }
    /// <summary>
    /// 硬资币大分栏
    /// </summary>
    /// <param name="go"></param>
    public void YeZiBtnClick(GameObject go)
    {
        showGoods(false, false, true);
        BtnSprite(3);
    }
    /// <summary>   1：钻石购买   2：道具购买  3：拜托日
    /// 按钮切换
    /// </summary>
    /// <param name="type"></param>
    private void BtnSprite(int type)
    {
        // The scroll position is reset on every tab switch, including an unknown type, which
        // changes nothing else.
        mBackPanel.GetComponent<UIScrollView>().ResetPosition();
        // The chosen tab gets sprite haoyou_03 and a white shadowed label, and the other two get
        // haoyou_04 and btnBlue with no effect. 1 selects ZuanShi, 2 DaoJu and 3 YeZi.
        switch (type)
        {
            case 1:
                mZuanShiBtn.spriteName = "haoyou_03";
                mDaoJuBtn.spriteName = "haoyou_04";
                mYeZiBtn.spriteName = "haoyou_04";
                mZuanShiBtnLabel.color = Color.white;
                mZuanShiBtnLabel.effectStyle = UILabel.Effect.Shadow;
                mDaoJuBtnLabel.color = btnBlue;
                mDaoJuBtnLabel.effectStyle = UILabel.Effect.None;
                mYeZiBtnLabel.color = btnBlue;
                mYeZiBtnLabel.effectStyle = UILabel.Effect.None;
                break;
            case 2:
                mZuanShiBtn.spriteName = "haoyou_04";
                mDaoJuBtn.spriteName = "haoyou_03";
                mYeZiBtn.spriteName = "haoyou_04";
                mZuanShiBtnLabel.color = btnBlue;
                mZuanShiBtnLabel.effectStyle = UILabel.Effect.None;
                mDaoJuBtnLabel.color = Color.white;
                mDaoJuBtnLabel.effectStyle = UILabel.Effect.Shadow;
                mYeZiBtnLabel.color = btnBlue;
                mYeZiBtnLabel.effectStyle = UILabel.Effect.None;
                break;
            case 3:
                mZuanShiBtn.spriteName = "haoyou_04";
                mDaoJuBtn.spriteName = "haoyou_04";
                mYeZiBtn.spriteName = "haoyou_03";
                mZuanShiBtnLabel.color = btnBlue;
                mZuanShiBtnLabel.effectStyle = UILabel.Effect.None;
                mDaoJuBtnLabel.color = btnBlue;
                mDaoJuBtnLabel.effectStyle = UILabel.Effect.None;
                mYeZiBtnLabel.color = Color.white;
                mYeZiBtnLabel.effectStyle = UILabel.Effect.Shadow;
                break;
            default:
                break;
        }
    
    }

    private void showGoods(bool showProp, bool showDiamom,bool showElse)
    {
        // Exactly one of the three flags is true in every caller here, so one group is visible at
        // a time.
        for (int i = 0; i < propList.Count; i++)
        {
            propList[i].SetActive(showProp);
        }

        for (int i = 0; i < diamondList.Count; i++)
        {
            diamondList[i].SetActive(showDiamom);
        }
        for (int i = 0; i < YeZiList.Count; i++)
        {
            YeZiList[i].SetActive(showElse);
        }

        mGrid.Reposition();
    }
    /// <summary>
    /// 初始化商品数据
    /// </summary>
    public void UpdateAllGoods()
    {
        // Rebuilds the three lists from ShoppingManager.GetAllItem on each call, keeping item
        // order within each tab.
        propList.Clear();
        diamondList.Clear();
        YeZiList.Clear();
        Shopping[] ShopArray = Singleton<ShoppingManager>.Instance.GetAllItem();
        bool diamomBool = false; 
        bool propBool = false;
        bool yeZiBBool = false;
        for (int i = 0; i < ShopArray.Length; i++)
        {
            // Entries whose look is 0 are skipped; classA values other than -1, 4 and 3 fall
            // through the switch and are skipped too.
            if (ShopArray[i].look.Equals(0))
            {
                continue;
                
               
            }
            else
            {
                switch (ShopArray[i].classA)
                {
                    case -1:
                        // Each category flips its own flag before cloning, so its rows alternate
                        // true, false, true. With three diamond items, the 1st and 3rd get the
                        // DiBan background and the 2nd does not.
                        diamomBool = !diamomBool;
                        diamondList.Add(copyAGoods(ShopArray[i], diamomBool));//钻石大分栏
                        break;
                    case 4:
                        propBool = !propBool;
                        propList.Add(copyAGoods(ShopArray[i], propBool));
                        break;
                    case 3:
                        yeZiBBool = !yeZiBBool;
                        YeZiList.Add(copyAGoods(ShopArray[i], yeZiBBool));
                        break;
                }
            }
        }
        mGrid.Reposition();
    }


	/// <summary>
    /// 添加 物品选项
    /// </summary>
	private GameObject copyAGoods(Shopping shopping,bool copy)
	{
		// Clones the row template under the grid; the SingleGoods object is built from the clone
		// and the entry and is not kept here.
		GameObject _buy = NGUITools.AddChild(mGrid.gameObject, mSingleGoods);
        SingleGoods singleGoods = new SingleGoods(_buy, shopping);
        if (copy)
        {
            GameObject diBan = NGUITools.AddChild(_buy, mDiBan);
            diBan.transform.localScale = Vector3.one;
            diBan.transform.localPosition = new Vector3(213, -30, 0);
        }
        return _buy;
	}

    /// <summary>
    /// 添加 关闭当前物品购买界面，重置绑定的按钮信息,打开之前的界面
    /// </summary>
    /// <param name="go">Go.</param>
	private void CloseBtn(GameObject go)
    {
        // Close runs before OpenOther, so the restored windows are shown after the shop is gone.
        Close(true);
        OpenOther();
 		
	}
    /// <summary>
    /// 根据Global.IsOpenGame打开之前的界面
    /// </summary>
    void OpenOther()
    {
        // Value 0 shows or opens GameStartWnd and leaves the flag as it is. Values 1, 2, 4 and 5
        // reset it to 0 and show only those listed windows that still exist. Any other value, such
        // as 3, reopens nothing.
        switch (Global.IsOpenGame)
        {
            case 0:
                if (Window<GameStartWnd>.Exist)
                {
                    Window<GameStartWnd>.Instance.Show();
                }
                else
                {
                    Window<GameStartWnd>.Instance.Open();
                }

                break;
            // Cases 1, 2 and 5 all restore UploadGameRunWnd; 2 adds LevelSucceedWnd and 5 adds
            // FlowersWnd.
            case 1:
                Global.IsOpenGame = 0;
                if (Window<UploadGameRunWnd>.Exist)
                {
                    Window<UploadGameRunWnd>.Instance.Show();

                }
                break;
            case 2:
                Global.IsOpenGame = 0;
                if (Window<UploadGameRunWnd>.Exist)
                {
                    Window<UploadGameRunWnd>.Instance.Show();

                }
                if (Window<LevelSucceedWnd>.Exist)
                {
                    Window<LevelSucceedWnd>.Instance.Show();

                }
                break;
            // Every one of the four windows that exists is shown, not just the first.
            case 4:
                Global.IsOpenGame = 0;
                if (Window<UploadWnd>.Exist)
                {
                    Window<UploadWnd>.Instance.Show();

                }
                if (Window<PointShopWnd>.Exist)
                {
                    Window<PointShopWnd>.Instance.Show();
                }
                if (Window<PointShowListWnd>.Exist)//游戏成功再打开
                {
                    Window<PointShowListWnd>.Instance.Show();

                }
                if (Window<UploadPointWnd>.Exist)//游戏失败再打开
                {
                    Window<UploadPointWnd>.Instance.Show();

                }
                break;
            case 5://花
                Global.IsOpenGame = 0;
                if (Window<UploadGameRunWnd>.Exist)
                {
                    Window<UploadGameRunWnd>.Instance.Show();

                }
                if (Window<FlowersWnd>.Exist)
                {
                    Window<FlowersWnd>.Instance.Show();

                }
                break;

           
        }
    }
    
    /// <summary>
    /// 更新界面上固定的物品数量....这样方便数值的更改
    /// </summary>
    public void UpdateNow()
    {
        // Reads Player.Diamond, Player.Gode and Player.Leave on each call and touches no rows, so
        // it can be called again on its own after a balance changes.
        mDiamondLab.text = Player.Diamond.ToString(); 
        mMoneyLab.text = Player.Gode.ToString();
        Debug.LogError("更新玩家钻石");
        mLeafLab.text = Player.Leave.ToString();
    }
    /// <summary>
    /// 显示物品详情
    /// </summary>
    /// <param name="mShopping"></param>
    /// <param name="parent"></param>
    public void showGoodsDetails(Shopping mShopping, Transform parent)
    {
        mDetailPanel.SetActive(true);
        // Adding a zero vector leaves the description at the parent's world position.
        mContent.transform.position = parent.position + new Vector3(0, 0, 0);

        // Only the text before the first # is the item id, so an itemBaseID of 1001#5 looks up
        // item 1001. A non-numeric part makes int.Parse throw.
        mContent.text= Singleton<ItemBaseManager>.Instance.GetItem(int.Parse(mShopping.itemBaseID.Split('#')[0])).Desc;
    }

    /// <summary>
    /// 兑换回复
    /// </summary>
    /// <param name="type"></param>
    public void ShowHuiFu(sbyte type)
    {
        // Reply code 1 shows the success message; any other value shows the failure message.
        if (type == 1)
        {
            Window<MessageBoxWnd>.Instance.Show("兑换成功，我们将于72小时内发出奖品，请注意查收！", MessageBoxWnd.Style.OK);
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("对不起兑换失败！", MessageBoxWnd.Style.OK);
        }
    }

}
