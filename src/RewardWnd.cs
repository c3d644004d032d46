/*
 * A prize-wheel window gated by unlock level 47. When the level is locked it shows the required
 * level, closes and returns to the start window. Otherwise it fills the 18 award slots from
 * LuckyManager data and wires the wheel and close buttons. A click on the wheel needs Player.Leave
 * above zero, may ask for confirmation first, then sends a LuckyCTOS packet and disables the
 * wheel's collider. ShowTurn, given a slot number, spins the wheel for five seconds to an angle
 * drawn from that slot's range. When the spin ends, DesTween removes the tween and IsTip
 * re-enables the wheel and shows goodsList in HintAwardWnd.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardWnd : Window<RewardWnd>
{
    /// <summary>
    /// Handed as is to HintAwardWnd when a spin ends; this class only reads it.
    /// </summary>
    public List<GoodsList_Struct> goodsList = new List<GoodsList_Struct>();
    string url = string.Empty;
    public bool isRewardNow = true;

    #region 控件
    //重置UI位置 转盘图片 提示label,叶子label.按钮点击label,控件改变大小
    public GameObject tipLable;
    public GameObject showSprite;
    TweenRotation mNowTween;
    //转盘按钮
    public GameObject mBtnLuckyRoll;
    public GameObject mBtnLuckyRollPhoto;
    //奖励   1   2    3     4     5     6     7     8     9     10    11    12    13    14    15    16    17    18
    public GameObject mLabel_1, mLabel_2, mLabel_3, mLabel_4, mLabel_5, mLabel_6, mLabel_7, mLabel_8, mLabel_9;
    public GameObject mLabel_10, mLabel_11, mLabel_12, mLabel_13, mLabel_14, mLabel_15, mLabel_16, mLabel_17, mLabel_18;
    public int number;
    //按钮关闭窗口
    public GameObject mClose;
    public bool isTip;
    /// <summary>
    /// Public, and reused as the loop counter in Init, so after Init it holds 19.
    /// </summary>
    public int i;
    //临时物品名字
    GameObject obj;
    //我的叶子
    public GameObject mySprite;
    public GameObject rewardLable;
    public GameObject myLeafLable;
    public int MaxReward;

    public UISprite mRewardBG_08;
    #endregion



    public override string PrefabName
{
  get { return "RewardWnd"; }
}
    protected override bool OnOpen()
{
    // When locked, the window closes itself and returns true without calling base.OnOpen, so Init
    // and BtnInit never run for that open.
    if (!ManagerClass<OpenLevelManager>.Instance.OpenLevel(47))
    {
        string _mesg = string.Format("转盘将于Lv.{0}开放", ManagerClass<OpenLevelManager>.Instance.GetOpenLevel(47));
        Window<MessageBoxWnd>.Instance.Show(_mesg, MessageBoxWnd.StyleExt.Alpha );
        Close(true);
        Window<GameStartWnd>.Instance.Show();
        return true;
    }
    else
    {
        Init();
        BtnInit();
    }
    return base.OnOpen();
}

/*************************调用的方法主要是  转盘效果，重置UI，数据表转物品，数值*****************/

void Init()
{
    showSprite = Control("ShowSprite");
    tipLable = Control("TipLabel");
    myLeafLable = Control("MyLeafLabel");
    mySprite = Control("MySprite");
    rewardLable = Control("RewardLabel");
    mBtnLuckyRollPhoto = Control("BtnLuckyRollcPhoto");
    mClose = Control("BtnClose");
    // Starts hidden; IsTip shows it again once a spin has finished.
    mClose.SetActive(false);//关闭隐藏

    //1-18块转盘奖励
    mLabel_1 = Control("Awards1");
    mLabel_2 = Control("Awards2");
    mLabel_3 = Control("Awards3");
    mLabel_4 = Control("Awards4");
    mLabel_5 = Control("Awards5");
    mLabel_6 = Control("Awards6");
    mLabel_7 = Control("Awards7");
    mLabel_8 = Control("Awards8");
    mLabel_9 = Control("Awards9");
    mLabel_10 = Control("Awards10");
    mLabel_11 = Control("Awards11");
    mLabel_12 = Control("Awards12");
    mLabel_13 = Control("Awards13");
    mLabel_14 = Control("Awards14");
    mLabel_15 = Control("Awards15");
    mLabel_16 = Control("Awards16");
    mLabel_17 = Control("Awards17");
    mLabel_18 = Control("Awards18");

    mBtnLuckyRoll = Control("BtnLuckyRollc");
  
    // Player.Leave is the count that gates spins; this label is set only here, once per open.
    myLeafLable.GetComponent<UILabel>().text = "" + Player.Leave;

    AudioSourceManager.Instance.UpdateMusicSetting(string.Empty,false,1);
    mRewardBG_08 = Control("RewardBG_08").GetComponent<UISprite>();
    mRewardBG_08.spriteName = LocalizationUtil.GetLocalizationIMG(38, mRewardBG_08.spriteName);
    // Slots run from 1 to 18, and the same number is both the Awards control suffix and the
    // LuckyManager item that GainPhoto looks up.
    for (i = 1; i<19; i++)
    {
        GainPhoto(i);
    }
}


void BtnInit()
{
    // The coroutine runs on the shared PublicMethod behaviour, so it belongs to that object and
    // not to this window.
    AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay( mClose,1));
    UIEventListener.Get(mBtnLuckyRoll).onClick = BtnLuckyRollClick;
    UIEventListener.Get(mBtnLuckyRoll).onPress = BtnLuckyRollPressClick;
    UIEventListener.Get(mClose).onClick = BtnCloseClick;
}

/// <summary>
/// Shrinks the wheel and showSprite to 90% while held and restores full size on release. Release
/// also turns showSprite on, which GainPhoto had turned off.
/// </summary>
void BtnLuckyRollPressClick(GameObject go,bool state)
{
    if (state)
    {
        go.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        showSprite.transform.localScale = new Vector3(0.9f, 0.9f, 1);
    }
    else
    {
        go.transform.localScale = new Vector3(1, 1, 1);
        showSprite.SetActive(true);
        showSprite.transform.localScale = new Vector3(1, 1, 1);
    }
}
public void BtnCloseClick(GameObject go)
{
    Close(true);

    Window<GameStartWnd>.Instance.Show();
    // Switches the music to BackMusic2 at 0.8 when leaving, whereas Init called UpdateMusicSetting
    // with an empty name.
    AudioSourceManager.Instance.UpdateMusicSetting("BackMusic2", true, 0.8f);

}


public void BtnLuckyRollClick(GameObject go)
{
    // Zero or fewer leaves blocks the spin before any confirmation. Reward checks again because
    // the confirmed path reaches it later.
    if(Player.Leave <= 0)
    {
        Window<MessageBoxWnd>.Instance.Show("对不起您的叶子不足!", MessageBoxWnd.Style.OK);
    }
    else
    {
        // While Player.RewardWnd is true, the spin waits on a confirm dialog. RewardEvent,
        // listening on DeletFssssriedEvent, clears the flag, so later spins go straight to Reward.
        if (Player.RewardWnd)
        {
            Assets.Script.IO.Event.EventManager.Ins.addEventListener(Assets.Script.IO.Event.EventManager.DeletFssssriedEvent, RewardEvent);
            Window<MessageBoxWnd>.Instance.Showtype("每次抽奖需要消耗1枚叶子是否继续！", 703);
        }
        else
        {
            Reward();
        }
       
    }

}
void RewardEvent(Assets.Script.IO.Event.EventW ev)
{
    Player.RewardWnd = false;
    Reward();
}

public void Reward()
{
    if (Player.Leave > 0)
    {
        mySprite.SetActive(false);
        rewardLable.SetActive(false);
        url = Player.Ip;
        LuckyCTOS packet = new LuckyCTOS();
        LinkWriteOnlyPacket.writePacket(url, packet.getWriteData());
        // The wheel stays unclickable from here until IsTip re-enables the collider after the spin
        // animation.
        mBtnLuckyRoll.GetComponent<BoxCollider>().enabled = false;
      
    }
    else
    {
        mySprite.SetActive(true);
        rewardLable.SetActive(true);
        mBtnLuckyRoll.GetComponent<BoxCollider>().enabled = false;
        Window<MessageBoxWnd>.Instance.Show("对不起您的叶子或者抽奖次数不足!", MessageBoxWnd.Style.OK);
    }
}
//奖励的表现形式

public void ShowTurn( int num)
{
    mClose.SetActive(false);
    // The int overload of Random.Range excludes max, so min 20 and max 40 give an offset of 20 to
    // 39 degrees, stored as a float.
    float sdas = Random.Range((int)Singleton<LuckyManager>.Instance.GetItem(num).min, (int)Singleton<LuckyManager>.Instance.GetItem(num).max);
    TweenRotation old = mBtnLuckyRoll.GetComponent<TweenRotation>();
    // A new TweenRotation is added, and the existing one only supplies the easing curve. It starts
    // from the wheel's current z angle, so each spin continues from where the last one stopped.
    TweenRotation Off = mBtnLuckyRoll.AddComponent<TweenRotation>();
    Off.from = new Vector3(0, 0, old.transform.localEulerAngles.z);
    // -1800 is five full turns plus the slot offset; for example, an offset of 30 ends at -1770
    // degrees.
    Off.to = new Vector3(0, 0, -1800f + sdas);
    Off.duration = 5;
    Off.callWhenFinished = "DesTween";
    Off.onFinished.Add(new EventDelegate(DesTween));
    Off.animationCurve = old.animationCurve;
    Off.Play(true);
    // Kept so that DesTween can destroy exactly this component; otherwise the wheel would gain one
    // more TweenRotation on every spin.
    mNowTween = Off;
    isTip = true;
}

void DesTween()
{
    Destroy(mNowTween);
    IsTip();
}
void IsTip()
{
    mClose.SetActive(true);
    mySprite.SetActive(true);
    rewardLable.SetActive(true);
    Window<HintAwardWnd>.Instance.RewardShow(goodsList);
    mBtnLuckyRoll.GetComponent<BoxCollider>().enabled = true;
    // Only a count of exactly zero turns the tip red; any other value turns it black, as it does
    // in GainPhoto.
    if (Player.Leave == 0)
    {
        tipLable.GetComponent<UILabel>().color = Color.red;
    }
    else
    {
        tipLable.GetComponent<UILabel>().color = Color.black;
    }
}

public void GainPhoto(int num)
{
    if (Player.Leave == 0)
    {
        tipLable.GetComponent<UILabel>().color = Color.red;
        mySprite.SetActive(true);
        rewardLable.SetActive(true);
    } else {
        tipLable.GetComponent<UILabel>().color = Color.black;
    }
    showSprite.SetActive(false);
    //转盘物品pic。label显示
    switch (num)
    {
        // A number outside 1 to 18 matches no case and leaves obj pointing at the previous slot.
        case 1:
            obj = mLabel_1;
            break;
        case 2:
            obj = mLabel_2;
            break;
        case 3:
            obj = mLabel_3;
            break;
        case 4:
            obj = mLabel_4;
            break;
        case 5:
            obj = mLabel_5;
            break;
        case 6:
            obj = mLabel_6;
            break;
        case 7:
            obj = mLabel_7;
            break;
        case 8:
            obj = mLabel_8;
            break;
        case 9:
            obj = mLabel_9;
            break;
        case 10:
            obj = mLabel_10;
            break;
        case 11:
            obj = mLabel_11;
            break;
        case 12:
            obj = mLabel_12;
            break;
        case 13:
            obj = mLabel_13;
            break;
        case 14:
            obj = mLabel_14;
            break;
        case 15:
            obj = mLabel_15;
            break;
        case 16:
            obj = mLabel_16;
            break;
        case 17:
            obj = mLabel_17;
            break;
        case 18:
            obj = mLabel_18;
            break;
    }
    // A slot whose Item is null or the text "null" shows currency instead, checking Gold, then
    // Diamond, then Leaves, with icons from ItemBaseManager items 1, 2 and 3. If all three are
    // zero, the slot keeps its current sprite and label.
    if (Singleton<LuckyManager>.Instance.GetItem(num).Item == "null" || Singleton<LuckyManager>.Instance.GetItem(num).Item == null)
    {
        if ((int)Singleton<LuckyManager>.Instance.GetItem(num).Gold != 0)
        {
            obj.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(1).Icon;
            obj.GetComponentInChildren<UILabel>().text = "×" + Singleton<LuckyManager>.Instance.GetItem(num).Gold;
        }
        else if ((int)Singleton<LuckyManager>.Instance.GetItem(num).Diamond != 0)
        {
            obj.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(2).Icon;
            obj.GetComponentInChildren<UILabel>().text = "×" + Singleton<LuckyManager>.Instance.GetItem(num).Diamond;
        }
        else if ((int)Singleton<LuckyManager>.Instance.GetItem(num).Leaves != 0)
        {
            obj.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(3).Icon;
            obj.GetComponentInChildren<UILabel>().text = "×" + Singleton<LuckyManager>.Instance.GetItem(num).Leaves;
        }
    }
    else
    {
        string 字符 = Singleton<LuckyManager>.Instance.GetItem(num).Item;
        // Item is read as id#count, so "1005#3" shows item 1005's icon with ×3. A value without
        // '#' or with a non-numeric id throws.
        string[] 切割 = 字符.Split('#');
        obj.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(int.Parse(切割[0])).Icon;
        obj.GetComponentInChildren<UILabel>().text = "×" + 切割[1];
    }
}
}
