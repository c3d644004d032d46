using UnityEngine;

/// <summary>
/// 统计工具类
/// </summary>
public class TalkingDataHelper : MonoBehaviour
{
    /// <summary>
    /// Instance is the last one awakened. Every SDK call here is skipped while
    /// Global.Is_Not_Open_TalkingData is true.
    /// </summary>
    public static  TalkingDataHelper Instance; //单例对象

    public static Gender mGemder = Gender.MALE; //给定一个性别 男性
    private TDGAAccount account;              //创建一个账户对象

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The flag is checked before init so the SDK never starts when analytics are off.
        // OnDestroy checks it again so the SDK is only stopped if it was started.
        if (isNotOpen())return;
        InitApp();
        InitGame();
    }

    /// <summary>
    /// sdk App相关统计的初始化
    /// </summary>
    private void InitApp()
    {
        TalkingDataPlugin.SetLogEnabled(true);
        TalkingDataPlugin.SessionStarted(Global.App_Analytics_Id, Global.Channel_Id);
    }

    #region sdk游戏相关统计的初始化
    private void InitGame()
    {
        TalkingDataGA.OnStart(Global.Game_Analytics_Id, Global.Channel_Id);
    }
        #endregion

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        if (isNotOpen()) return;
        TalkingDataPlugin.SessionStoped();
        TalkingDataGA.OnEnd();
    }


    #region SDK App统计类
    /// <summary>
    /// 开启某个页面
    /// </summary>
    /// <param name="pageName"></param>
    public void beginPage(string pageName)
    {
        if (isNotOpen())return;

        TalkingDataPlugin.TrackPageBegin(pageName);
    }

    /// <summary>
    /// 结束某个页面
    /// </summary>
    /// <param name="pageName"></param>
    public void endPage(string pageName)
    {
        if (isNotOpen()) return;
        TalkingDataPlugin.TrackPageEnd(pageName);
    }

    #endregion


    #region SDK 游戏统计类

    /// <summary>
    /// 设置talkingdata
    /// </summary>
    public void SetTalkingData()
    {
        // Must run before UpgradeLevel; until then account is null and level changes are dropped.
        if (isNotOpen()) return;

        account = TDGAAccount.SetAccount(Player.UserId.ToString());//创建玩家账户

        account.SetAccountName(Player.Name.ToString());//设置账户名称
        account.SetGameServer(Player.Gameserver.ToString());//设置服务器信息
        // Only Sex 1 maps to MALE; every other value is reported as UNKNOW.
        if (Player.Sex==1)
        {
            mGemder = Gender.MALE;
        }else
        {
            mGemder = Gender.UNKNOW;
        }
        account.SetGender(mGemder);//设置性别
        account.SetLevel(Player.NewLevel);//设置等級

        AccountType accoutType = Global.GetAccountType();//账户类型
        account.SetAccountType(accoutType);//设置账户类型
       
    }

    /// <summary>
    /// 设置升级统计
    /// </summary>
    public void UpgradeLevel(int level)
    {
        if (isNotOpen()) return;

        if (account != null)
        {
            Log4NetUitl.Logs(LevelLog.Debug, "TalkingData-----UpgradeLevel | " + level);
            account.SetLevel(level);
        }
    }

    #region 奖励统计
    /// <summary>
    /// 奖励统计
    /// </summary>
    /// <param name="rewardID"></param>
    /// <param name="rewardType"></param>
    /// <param name="rewardCount"></param>
    internal void OnReward(int rewardID, string rewardType, int rewardCount)
    {
        // Unknown ids send nothing. The event name is rewardType, ":" and the item name; the flag
        // check happens in the overload it calls.
        ItemBase itemBaseDef = Singleton<ItemBaseManager>.Instance.GetItem(rewardID);
        if (itemBaseDef==null)
        {
            return;
        }
        OnReward(rewardType + ":" + itemBaseDef.Name, rewardCount);
    }

    /// <summary>
    /// 奖励统计
    /// </summary>
    /// <param name="type">获得虚拟币数量的类型（ingot |gold |energy| reputation)</param>
    /// <param name="number">虚拟币数量</param>
    public void OnReward(string type, double number)
    {
        if (isNotOpen()) return;

        TDGAVirtualCurrency.OnReward(number, type);
    }
    #endregion

    /// <summary>
    /// 购买道具
    /// </summary>
    ///<param name="buyType">物品名称描述</param>
    /// <param name="buyNumber">购买物品的数量</param>
    /// <param name="money">消耗虚拟货币价格</param>
    public void BuyProp(string buyType, int buyNumber, double money)
    {
        if (isNotOpen()) return;

        TDGAItem.OnPurchase(buyType, buyNumber, money);
    }

    /// <summary>
    /// 消耗物品
    /// </summary>
    /// <param name="id"></param>
    /// <param name="xiaohaoType"></param>
    /// <param name="count"></param>
    public void XiaoHaoProp(int id,string xiaohaoType,int count)
    {
        ItemBase itemBase = Singleton<ItemBaseManager>.Instance.GetItem(id);
        if (itemBase!=null)
        {
            // Joined with the full-width "：" rather than ":" as in OnReward, and reports match the
            // exact string.
            Instance.UseProp(xiaohaoType + "：" + itemBase.Name, count);
        }
    }

    /// <summary>
    /// 消耗物品
    /// </summary>
    /// <param name="set_type">物品名称描述</param>
    /// <param name="num">消耗数量</param>
    public void UseProp(string set_type, int num)
    {
        if (isNotOpen()) return;
        TDGAItem.OnUse(set_type, num);
    }

    /// <summary>
    /// 任务统计
    /// </summary>
    /// <param name="taskDes">任务描述</param>
    public void OnTaskComplete(string taskDes)
    {
        if (isNotOpen()) return;
        TDGAMission.OnCompleted(taskDes);
    }
    #endregion

    /// <summary>
    /// 没开启统计
    /// </summary>
    /// <returns></returns>
    private bool isNotOpen()
    {
        if (Global.Is_Not_Open_TalkingData)
        {
            return true;
        }
        return false;
    }
}
