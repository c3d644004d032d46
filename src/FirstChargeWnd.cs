/*
 * Runs the first-recharge reward window. Opening reads the reward slots, localizes two background
 * sprites, and binds the main button according to Player.FirstCharge. When it is 0 the button
 * closes the window and starts the purchase of product 8 for the current platform; any other value
 * sends a claim request. readTtems parses the configured reward entries into ShowCs, and
 * RewardShow copies them into the slots in order.
 */
using System.Collections.Generic;
using UnityEngine;

class FirstChargeWnd : Window<FirstChargeWnd>
{

    private List<Transform> mAwardLists = new List<Transform>();
    //关闭按钮
    public GameObject mBtnAwardClose;
    private GameObject mFirstChargeCloseBtn;//dialog的叉叉
    private GameObject mAwardList;//item列表物块

    private UILabel mOKLabel1;
    private UISprite mBG2;
    private UISprite mBG3;
    /// <summary>
    /// Counts the entries accepted into ShowCs and is reset to 0 before each parse.
    /// </summary>
    int awardnum = 0;
    List<GoodsList_Struct> ShowCs = new List<GoodsList_Struct>();
    public override string PrefabName
    {
        get
        {
            return "FirstChargeWnd";
        }
    }

    protected override bool OnOpen()
    {
        AudioSourceManager.Instance.UpdateMusicSetting(string.Empty, true, 0.8f);
        Init();
        readTtems();
        return base.OnOpen();
    }
    private void Init()
    {
        mBtnAwardClose = Control("BtnAwardClose");

        mFirstChargeCloseBtn = Control("FirstChargeCloseBtn");
        mAwardList = Control("AwardList");

        mAwardLists.Clear();
        for (int i = 0; i < mAwardList.transform.childCount; i++)
        {
            mAwardLists.Add(mAwardList.transform.GetChild(i));
        }
        // Only the slot transforms are kept in mAwardLists; the container reference is dropped
        // once they are gathered.
        mAwardList = null;
        mOKLabel1 = Control("OKLabel1").GetComponent<UILabel>();

        mBG2 = Control("BG2").GetComponent<UISprite>();
        mBG2.spriteName = LocalizationUtil.GetLocalizationIMG(26, mBG2.spriteName);
        mBG3 = Control("BG3").GetComponent<UISprite>();
        mBG3.spriteName = LocalizationUtil.GetLocalizationIMG(27, mBG3.spriteName);
        //0是未充值状态，需要弹提示；1是已充值，直接领取
        if (Player.FirstCharge == 0)
        {
            mOKLabel1.text = "确定";
            UIEventListener.Get(mBtnAwardClose).onClick = BtnAwardCloseClick;
        }
        else
        {
            mOKLabel1.text = "领取";
            UIEventListener.Get(mBtnAwardClose).onClick = BtnAwardCloseClick2;
        }

        UIEventListener.Get(mFirstChargeCloseBtn).onClick = FirstChargeCloseClick;
    }

    //关闭列表
    private void FirstChargeCloseClick(GameObject go)
    {
        this.Close(true);
    }

    private void BtnAwardCloseClick2(GameObject go)
    {
        FirstRechargeCTOS Frcs = new FirstRechargeCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, Frcs.getWriteData());
    }
    /// <summary>
    /// Closes the window before purchasing. Android and iOS pass the checkRecharge result with
    /// product 8, while other platforms call getBuyItem(8).
    /// </summary>
    public void BtnAwardCloseClick(GameObject go)
    {
        Close(true);
        if (Application.platform == RuntimePlatform.Android)
        {
            sbyte chr = GameRechargeManager.checkRecharge();
            GooglePlayShopping.Instance.GetBuyGoogleItem(8, chr);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sbyte chr = GameRechargeManager.checkRecharge();
            IOSPurchaseUtil.BuyCommodity(8, chr);
        }
        else
        {
            GooglePlayShopping.Instance.getBuyItem(8);
        }
        return;
    }
    public void RewardShow()
    {
        // Slot i shows entry i of ShowCs, with icon and name from ItemBaseManager and the count
        // after "X ".
        for (int i = 0; i < ShowCs.Count; i++)
        {
            mAwardLists[i].gameObject.SetActive(true);
            mAwardLists[i].transform.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(ShowCs[i].Itemid).Icon;
            mAwardLists[i].transform.FindChild("AwardNumLabel").GetComponent<UILabel>().text = "X " + ShowCs[i].ItemNum;
            mAwardLists[i].transform.FindChild("AwardNameLabel").GetComponent<UILabel>().text = Singleton<ItemBaseManager>.Instance.GetItem(ShowCs[i].Itemid).Name;
        }
    }

    //读取奖励物品
    public void readTtems()
    {
        // Items holds "id#num|id#num|id#num" entries, and only the first three are read. For
        // example, "101#5|102#1|103#2" yields three rewards.
        string stri = Singleton<ShouCManager>.Instance.GetItem(1).Items;
        string[] bb = stri.Split('|');
        string a1 = bb[0];
        string b1 = bb[1];
        string c1 = bb[2];

        ShowCs.Clear();
        awardnum = 0;
        addShowCs(bb.Length, a1);
        addShowCs(bb.Length, b1);
        addShowCs(bb.Length, c1);

        RewardShow();
    }

    private void addShowCs(int length, string str)
    {
        // Both numbers are parsed before the check, and an entry is added only while awardnum is
        // below the number of entries in the config.
        string[] aa = str.Split('#');
        int itemid = int.Parse(aa[0]);
        int itemnum = int.Parse(aa[1]);

        GoodsList_Struct newid = new GoodsList_Struct();

        if (length != 0 && awardnum < length)
        {
            newid.Itemid = itemid;
            newid.ItemNum = itemnum;
            ShowCs.Add(newid);
            awardnum++;
        }
    }
}
