/*
 * Tracks the player's rank level and experience against a level table built from every rank's ID
 * and per-level experience. setLevelAndExp takes a new total, records the gain, reports positive
 * gains to the Google leaderboard after the first update, and derives the level, the progress
 * within it, the level's requirement, the upgrade flag and the rank through nowLevel and
 * levelAllExp. Rank-up and victory reward lists are stored alongside, and clearShuxing resets
 * these per-result values. A separate cache maps role IDs to total experience.
 */
using System.Collections.Generic;
using UnityEngine;
public class GradeManager : AbsBehaviour<GradeManager>
{
    private int level;
    private int nowExp;
    private int needExp;
    private int allExp;
    private int upExp;
    private Rank rank;
    /// <summary>
    /// Stays false until the first setLevelAndExp call, so the first total loaded is not reported
    /// as a gain.
    /// </summary>
    private bool isAddPHB;
    private bool isUpgrade;
    /// <summary>
    /// 升段奖励物品
    /// </summary>
    public List<GoodsList_Struct> upgradeGoodsList = new List<GoodsList_Struct>();
    /// <summary>
    /// 服务器传回来的奖励
    /// </summary>
    public List<RewardBean> victoryGoodsList = new List<RewardBean>();

    /// <summary>
    /// Maps each level (rank ID) to the experience needed within that level alone; levelAllExp
    /// builds running totals from it.
    /// </summary>
    private Dictionary<int, int> level_LevelExp = new Dictionary<int, int>();

    /// <summary>
    /// Total experience per role ID, written by addExp2Roleid and read by getExp2Roleid.
    /// </summary>
    private Dictionary<long, int> expDic = new Dictionary<long, int>();


    public GradeManager()
    {

        Rank[] ranks = Singleton<RankManager>.Instance.GetAllItem();
        for (int i = 0; i < ranks.Length; i++)
        {
            level_LevelExp.Add(ranks[i].ID, ranks[i].Exps);
        }
    }

    public int Level
    {
        get { return level; }
    }

    public int NowExp
    {
        get { return nowExp; }
    }

    public int NeedExp
    {
        get { return needExp; }
    }

    public int AllExp
    {
        get { return allExp; }
    }

    public int UpExp
    {
        get { return upExp; }
    }
    /// <summary>
    /// 段
    /// </summary>
    public Rank Rank
    {
        get
        {
            // Until setLevelAndExp finds a rank, rank 1 is returned in its place.
            if (rank == null)
            {
                return Singleton<RankManager>.Instance.GetItem(1);
            }
            return rank;
        }
    }

    public bool IsUpgrade
    {
        get { return isUpgrade; }
    }
    /// <summary>
    /// 设置升段奖励
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="upgradeGoodsList"></param>
    public void setRewardLevel(int exp, List<GoodsList_Struct> upgradeGoodsList)
    {
        // The caller's list is kept rather than copied, so clearShuxing later empties that same
        // list.
        this.upgradeGoodsList = upgradeGoodsList;
        if (upgradeGoodsList == null)
        {
            this.upgradeGoodsList = new List<GoodsList_Struct>();
        }
        setLevelAndExp(exp);
    }

    internal void setVictoryGoodsList(Dictionary<int, List<GoodsList_Struct>> rewardDic)
    {
        if (victoryGoodsList == null)
        {
            victoryGoodsList = new List<RewardBean>();
        }

        victoryGoodsList.Clear();

        // Each goods entry becomes its own RewardBean tagged with its dictionary key, so a key
        // with three goods adds three beans.
        foreach (int key in rewardDic.Keys)
        {
            List<GoodsList_Struct> goodsList = rewardDic[key];
            for (int i = 0; i < goodsList.Count; i++)
            {
                RewardBean rewardStruct=new RewardBean();
                rewardStruct.toRead(key,goodsList[i]);
                victoryGoodsList.Add(rewardStruct);
            }
        }
    }

    /// <summary>
    /// 设置当前经验和等级,该方法是更新经验和等级的唯一方法
    /// </summary>
    /// <param name="exp"></param>
    public void setLevelAndExp(int exp)
    {
        // The gain is measured from the previous total; for example a total of 100 followed by 250
        // gives upExp 150.
        upExp = exp - allExp;
        allExp = exp;
        if (upExp > 0 && isAddPHB)
        {
            GooglePushManager.addGooglePHB(GooglePHBType.integral.ToString(), exp);
        }
        isAddPHB = true;
        int preLevel = level;//之前等级
        level = nowLevel(exp, ref nowExp);
        // isUpgrade is true only when the new level is strictly above the previous one, so a drop
        // or no change clears it.
        if (level > preLevel)
        {
            isUpgrade = true;
        }
        else
        {
            isUpgrade = false;
        }
        // A level missing from the table leaves needExp at 0.
        level_LevelExp.TryGetValue(level, out needExp);
        rank = Singleton<RankManager>.Instance.GetItem(level);
        if (rank == null)
        {
            Log4NetUitl.unityLogError("当前段位出错", null);
        }      
    }

    /// <summary>
    /// 一个等级需要的经验总数
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int levelAllExp(int level)
    {
        // Sums requirements from this level downward until a level is missing from the table; with
        // 100 for level 1 and 200 for level 2, level 2 gives 300 and level 0 gives 0.
        int exp = 0;
        if (level_LevelExp.TryGetValue(level, out exp))
        {
            level--;
            return exp + levelAllExp(level);
        }
        return 0;
    }
    /// <summary>
    /// 根据总经验值，计算当前等级，当前经验
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public int nowLevel(int allExp, ref int nowExp)
    {
        // Keys are visited in dictionary order, and the first level whose running total exceeds
        // allExp wins. Example: allExp 150 gives level 2 and nowExp 50. If no total exceeds
        // allExp, the highest level is returned and nowExp is counted from the level below it;
        // with an empty table the result is 1 and nowExp is left untouched.
        int nowLevel = 1;
        int topLevel = 0;
        foreach (int level in level_LevelExp.Keys)
        {
            int exp = levelAllExp(level);
            if (exp > allExp)
            {
                nowLevel = level;
                nowExp = allExp - levelAllExp(level - 1);
                return nowLevel;
            }
            if (level > topLevel)
            {
                topLevel = level;
            }
        }
        if (topLevel > 0)
        {
            nowLevel = topLevel;
            nowExp = allExp - levelAllExp(topLevel - 1);
        }
        return nowLevel;
    }

    /// <summary>
    /// 根据经验值获取段位
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public Rank getRank(int allExp)
    {
        int nowExp = 0;
        int nowLevel = this.nowLevel(allExp, ref nowExp);
        return Singleton<RankManager>.Instance.GetItem(nowLevel);
    }

    /// <summary>
    /// 请求玩家总经验，并返回已缓存的值
    /// </summary>
    /// <returns></returns>
    public int getExp2Roleid(long roleId)
    {
        //from server
        OpenGetLevelByIdCTOS ctos = new OpenGetLevelByIdCTOS(roleId);
        // The request is sent first, but the value returned is whatever addExp2Roleid stored
        // earlier, or 0 if the role has none.
        LinkWriteOnlyPacket.writePacket(Player.Ip,ctos.getWriteData());
        if (expDic.ContainsKey(roleId))
        {
            return expDic[roleId];
        }
        return 0;
    }

    /// <summary>
    /// 添加玩家总经验
    /// </summary>
    /// <returns></returns>
    public void addExp2Roleid(long roleId, int exp)
    {
        expDic[roleId] = exp;
    }

    /// <summary>
    /// Resets only the gain, the upgrade flag and the reward lists; level, totals and rank stay as
    /// they are.
    /// </summary>
    public void clearShuxing()
    {
        isUpgrade = false;
        upExp = 0;
        victoryGoodsList.Clear();
        upgradeGoodsList.Clear();
    }

}
