/*
 * Wraps platform services for push registration, leaderboards, achievements and sign-in, reached
 * through API.CallMethod or a server packet. init fills the two tables that map in-game names to
 * platform IDs. It must run before any ranking or achievement call, because those calls reject any
 * name not in the tables. Each ranking, achievement and sign-in call first checks the login type
 * through isGoogleLogin. addGooglePHB is the entry point for leaderboard updates: it updates the
 * matching Player record and then forwards the score.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

/// <summary>
///  安卓推送 + google平台 服务管理器
/// </summary>

public static class GooglePushManager
{
    public static bool isBack = false;
    /// <summary>
    /// Starts empty, so SendPushIDToServer does nothing until a registration ID of at least 5
    /// characters is stored here.
    /// </summary>
    public static string regId = string.Empty;
    private static Dictionary<string, string> rankDic = new Dictionary<string, string>();

    private static Dictionary<string, string> achDic = new Dictionary<string, string>();

    public static bool loginSuccess = false;

    //初始化
    public static void init()
    {
        // Dictionary.Add throws ArgumentException on a duplicate key, so a second call to init
        // throws on this first line.
        rankDic.Add("integral", "YOUR_LEADERBOARD_ID_INTEGRAL"); //积分
        rankDic.Add("flowers", "YOUR_LEADERBOARD_ID_FLOWERS"); //鲜花
        rankDic.Add("batter", "YOUR_LEADERBOARD_ID_BATTER"); //连胜
        rankDic.Add("winningStreak", "YOUR_LEADERBOARD_ID_WINNING_STREAK"); //连胜次数

        //新充值
        achDic.Add("1", "YOUR_ACHIEVEMENT_ID_1"); //首次充值
        achDic.Add("2", "YOUR_ACHIEVEMENT_ID_2"); //新手礼包
        achDic.Add("3", "YOUR_ACHIEVEMENT_ID_3"); //限时特惠
        achDic.Add("4", "YOUR_ACHIEVEMENT_ID_4"); //饲料1
        achDic.Add("5", "YOUR_ACHIEVEMENT_ID_5"); //饲料2
        achDic.Add("6", "YOUR_ACHIEVEMENT_ID_6"); //饲料3
        achDic.Add("7", "YOUR_ACHIEVEMENT_ID_7"); //饲料4
        achDic.Add("8", "YOUR_ACHIEVEMENT_ID_8"); //饲料5
        achDic.Add("9", "YOUR_ACHIEVEMENT_ID_9"); //饲料6
        achDic.Add("10", "YOUR_ACHIEVEMENT_ID_10"); //钻石1
        achDic.Add("11", "YOUR_ACHIEVEMENT_ID_11"); //钻石2
        achDic.Add("12", "YOUR_ACHIEVEMENT_ID_12"); //钻石3
        achDic.Add("15", "YOUR_ACHIEVEMENT_ID_15"); //总统专属连胜次数
        achDic.Add("16", "YOUR_ACHIEVEMENT_ID_16"); //最高连胜次数
        achDic.Add("17", "YOUR_ACHIEVEMENT_ID_17"); //总统专属积分
    }

    /// <summary>
    /// 发送PushID到服务器
    /// </summary>
    public static void SendPushIDToServer()
    {
        // Any ID shorter than 5 characters, including the initial empty string, is treated as
        // unset.
        if (regId.Length < 5)
        {
            Log4NetUitl.Logs(LevelLog.Debug, "--regId--is-null-"); return;
        }
        Log4NetUitl.Logs(LevelLog.Debug, "---SendPushIDToServer--start-");
        GetGoogleGCMCTOS getGoogleGCMCTOS = new GetGoogleGCMCTOS(regId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getGoogleGCMCTOS.getWriteData(), true);
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    /// <param name="rankingStr"></param>
    /// <param name="score"></param>
    public static void SendAndroidRanking(string rankingStr, int score)
    {
        if (!isGoogleLogin())
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "isGoogleLogin not Google platform");
            return;
        }

        if (!rankDic.ContainsKey(rankingStr))
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "error: dic is not key");
            return;
        }
        try
        {
            Log4NetUitl.Logs(LevelLog.Debug, "--GooglePushManager-mEnteredRanking---" + rankingStr + " score:" + score);
            // The native side receives one string: the leaderboard ID and the score joined by a
            // single space.
            API.CallMethod("onEnteredRanking", rankDic[rankingStr] + " " + score);
            Log4NetUitl.Logs(LevelLog.Debug, "--GooglePushManager-mEnteredRanking---" + rankingStr + " score:" + score);
        }
        catch (Exception e)
        {
            // A failing native call is logged and swallowed, so callers never see the exception.
            Log4NetUitl.unityLog(e.ToString());
            Log4NetUitl.Logs(LevelLog.Debug, "SendAndroidRanking --error: " + e.ToString());
        }
    }

    /// <summary>
    /// 成就
    /// </summary>
    /// <param name="achievementStr"></param>
    /// <param name="score"></param>
    public static void SendAndroidAchievement(string achievementStr, int score)
    {
        if (!isGoogleLogin())
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "isGoogleLogin not Google platform");
            return;
        }

        if (!achDic.ContainsKey(achievementStr))
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "error: dic is not key");
            return;
        }
        try
        {
            Log4NetUitl.Logs(LevelLog.Debug, "--GooglePushManager-mEnteredAchievement---" + achievementStr + " score:" + score);
            API.CallMethod("onEnteredAchievement", achDic[achievementStr] + " " + score);
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLog(e.ToString());
        }
    }

    /// <summary>
    /// 根据配置来判断是否调用google登陆
    /// </summary>
    public static void GoogleSignIn()
    {
        try
        {
            if (!isGoogleLogin())
            {
                Log4NetUitl.Logs(LevelLog.ERROR, "isGoogleLogin not Google platform");
                return;
            }
            Log4NetUitl.Logs(LevelLog.Debug, "--GooglePushManager-googleSignIn---" + isGoogleLogin());
            API.CallMethod("googleSignIn");
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLog("error:" + e.ToString());
        }
    }

    /// <summary>
    /// google退出登陆
    /// </summary>
    public static void GoogleSignOut()
    {
        // Unlike sign-in, a non-matching login type returns here without logging.
        if (!isGoogleLogin())
        {
            return;
        }
        try
        {
            Log4NetUitl.Logs(LevelLog.Debug, "--GooglePushManager-googleSignOut---");
            API.CallMethod("googleSignOut");
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLog(e.ToString());
        }
    }



    /// <summary>
    /// 判断是否是google登陆
    /// </summary>
    /// <returns></returns>
    private static bool isGoogleLogin()
    {
        // This is a substring match, so any login_type containing the character 2, such as "12",
        // counts as a match.
        if (Global.login_type.Contains("2"))
        {
            Log4NetUitl.Logs(LevelLog.Debug, "isGoogleLogin");
            return true;
        } 
        return false;
    }

    /// <summary>
    /// 刷新google排行榜
    /// </summary>
    /// <param name="rankingStr"></param>
    /// <param name="score"></param>
    public static void addGooglePHB(string rankingStr, int score)
    {
        Log4NetUitl.Logs(LevelLog.Debug, "addGooglePHB --- rankingStr: " + rankingStr + "  score: " + score);

        // A score below 1 is ignored entirely: no Player field changes and nothing is sent.
        if (score < 1)
            return;

        switch (rankingStr)
        {
            case "integral":
                Log4NetUitl.Logs(LevelLog.Debug, "Player.TotalIntegral: " + Player.TotalIntegral + "  rankingStr: " + rankingStr + "  score: " + score);
                // The integral score overwrites the stored total even when it is lower.
                Player.TotalIntegral = score;
                break;
            case "flowers":
                // Flowers change no Player field but are still forwarded.
                Log4NetUitl.Logs(LevelLog.Debug, "---flowers---  score: " + score);
                break;
            case "batter":
                Log4NetUitl.Logs(LevelLog.Debug, "batter: " + Player.LadderHighestBatterCount + " | " + score);
                // Only a new best is stored and sent. With 5 stored, a score of 5 returns here,
                // while a score of 7 is stored and forwarded.
                if (Player.LadderHighestBatterCount >= score)
                    return;
                Player.LadderHighestBatterCount = score;
                break;
            case "winningStreak":
                Log4NetUitl.Logs(LevelLog.Debug, "winningStreak: " + Player.LadderHighestVictoryCount + " | " + score);
                if (Player.LadderHighestVictoryCount >= score)
                    return;
                Player.LadderHighestVictoryCount = score;
                break;
        }
        Log4NetUitl.Logs(LevelLog.Debug, "--!--!--!--!--!--！--！--!--!---");

        // A name outside the four cases skips the switch and reaches SendAndroidRanking, which
        // rejects any name missing from rankDic.
        SendAndroidRanking(rankingStr, score);
    }
}
