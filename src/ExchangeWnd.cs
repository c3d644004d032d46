/*
 * Runs a diamond exchange window with a daily limit of 15 purchases. mUsID counts the purchases
 * already made, and tier mUsID+1 from ExchangeManager sets the next price and reward. Opening
 * sends an info request and immediately draws ShowUI from the current mUsID. The exchange button
 * checks the diamond balance against NextNeedDiam and sends the tier id. A successful reply to
 * ShowAward logs the cost and reward, advances mUsID and redraws.
 */
using System;
using UnityEngine;

class ExchangeWnd : Window<ExchangeWnd>
{

    public UILabel mUseNumber;
    public UILabel mGetNumber;

    public UILabel mLimitsLabel;
    public GameObject mExchangeBtn;

    public GameObject mExchangeCloseBtn;

    /// <summary>
    /// Purchases already made today, from 0 to 15. ShowAward increments it after each success.
    /// </summary>
    public int mUsID;//兑换次数

    private UISprite mTargetSprite1;
    public override string PrefabName
    {
        get
        {
            return "ExchangeWnd";
        }
    }

    protected override bool OnOpen()
    {
        Init();
        BtnInit();
        return base.OnOpen();
    }

    private void Init()
    {
        GetExchangeInfoCTOS gets = new GetExchangeInfoCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, gets.getWriteData());
        mUseNumber = Control("UseNumber").GetComponent<UILabel>();
        mGetNumber = Control("GetNumber").GetComponent<UILabel>();
        mLimitsLabel = Control("LimitsLabel").GetComponent<UILabel>();
        mExchangeBtn = Control("ExchangeBtn");
        mExchangeCloseBtn = Control("ExchangeCloseBtn");

        mTargetSprite1 = Control("TargetSprite1").GetComponent<UISprite>();
        mTargetSprite1.spriteName = LocalizationUtil.GetLocalizationIMG(24, mTargetSprite1.spriteName);
        ShowUI();
    }
    private void BtnInit()
    {
        UIEventListener.Get(mExchangeBtn).onClick = ExchangeBtnClick;
        UIEventListener.Get(mExchangeCloseBtn).onClick = ExchangeCloseBtnClick;
    }

    private void ExchangeCloseBtnClick(GameObject go)
    {
        this.Close(true);
        Log4NetUitl.unityLog("按钮名称" + go.name, null);
    }

    /// <summary>
    /// Price of the next tier, set by ShowUI and checked by the exchange button before any request
    /// is sent.
    /// </summary>
    private int NextNeedDiam;

    private void ExchangeBtnClick(GameObject go)
    {
        if (Player.Diamond < NextNeedDiam)
        {
            Window<MessageBoxWnd>.Instance.Show("对不起您的钻石不足", MessageBoxWnd.StyleExt.Alpha);

            return;

        }

        // The tier sent is the next one; for example, mUsID 4 sends 5.
        sbyte mEid = (sbyte)(mUsID + 1);
        IsExchangeSuccessCTOS iscs = new IsExchangeSuccessCTOS(mEid);
        LinkWriteOnlyPacket.writePacket(Player.Ip, iscs.getWriteData());
    }

    public void ShowUI()
    {
        // Items and Consume are "id#count" strings, and index 1 holds the count. For example,
        // mUsID 3 shows tier 4 and "12" remaining (15 − 3). At 15 the window shows tier 15 and
        // hides the button.
        if (mUsID != 15)
        {
            string[] items = Singleton<ExchangeManager>.Instance.GetItem(mUsID + 1).Items.Split('#');
            string Gumber = items[1];//输入的item对象的数量
            mGetNumber.text = Gumber;

            string[] Consume = Singleton<ExchangeManager>.Instance.GetItem(mUsID + 1).Consume.Split('#');
            mUseNumber.text = Consume[1];
            NextNeedDiam = int.Parse(Consume[1]);//解析int类型
            int ExchangeNum = 15 - mUsID;
            string mBMNum = "今日可购买 ";
            mBMNum = LocalizationUtil.getKey(mBMNum);
            string b = "  次";
            b = LocalizationUtil.getKey(b);
            mLimitsLabel.text = mBMNum + ExchangeNum + b;
        }
        else
        {
            string[] items = Singleton<ExchangeManager>.Instance.GetItem(15).Items.Split('#');
            string Gumber = items[1];//输入的item对象的数量
            mGetNumber.text = Gumber;

            string[] Consume = Singleton<ExchangeManager>.Instance.GetItem(15).Consume.Split('#');
            mUseNumber.text = Consume[1];
            NextNeedDiam = int.Parse(Consume[1]);//解析int类型
            mLimitsLabel.text = "今日购买次数已达上限 ";
            mExchangeBtn.SetActive(false);
        }
    }

    public void ShowAward(bool isSuccess, bool isDoubleReward)
    {
        if (isSuccess)
        {
            // The tier is read before mUsID is incremented, so both logs refer to the tier just
            // bought.
            sbyte mEid = (sbyte)(mUsID + 1);
            Exchange exchange = Singleton<ExchangeManager>.Instance.GetItem(mEid);
           
            string[] Consumes = exchange.Consume.Split('#');
            int id = int.Parse(Consumes[0]);
            int diamond = int.Parse(Consumes[1]);
            TalkingDataHelper.Instance.XiaoHaoProp(id, "兑换消耗", diamond);
            string[] itemmsg = exchange.Items.Split('#');//奖励的物品
            int itemid = int.Parse(itemmsg[0]);
            int itemnum = int.Parse(itemmsg[1]);
            ItemBase item = Singleton<ItemBaseManager>.Instance.GetItem(itemid);

            mUsID++;
            // With a double reward, the popup gets flag 1 and the logged amount is doubled, but
            // the count label stays mGetNumber's text.
            if (!isDoubleReward)
            {
                Window<HintAwardWnd>.Instance.RewardShow(item.Icon, "X"+mGetNumber.text, item.Name, 0);
            }
            else
            {
                Window<HintAwardWnd>.Instance.RewardShow(item.Icon, "X" + mGetNumber.text, item.Name, 1);
                itemnum = itemnum * 2;
            }
            TalkingDataHelper.Instance.OnReward(itemid, "兑换奖励", itemnum);

            // Redraws with the incremented mUsID, which moves the window to the next tier or to
            // the capped state.
            ShowUI();
        }
        else
        { 
            Window<MessageBoxWnd>.Instance.Show("对不起兑换失败!", MessageBoxWnd.Style.OK);
        }
    }

}
