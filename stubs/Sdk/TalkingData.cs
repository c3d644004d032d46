// Stand-in for the analytics SDK: every call only writes one Debug.Log line; nothing is recorded or sent.
using UnityEngine;

/// <summary>
/// Player gender as the analytics account takes it.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1
}

internal static class AnalyticsLog
{
    public static void Call(string call)
    {
        Debug.Log("[analytics stand-in] " + call + " (not recorded)");
    }
}

/// <summary>
/// App-level session and page tracking.
/// </summary>
public static class TalkingDataPlugin
{
    public static void SetLogEnabled(bool enabled)
    {
        AnalyticsLog.Call("SetLogEnabled(" + enabled + ")");
    }

    public static void SessionStarted(string appId, string channelId)
    {
        AnalyticsLog.Call("SessionStarted(" + appId + ", " + channelId + ")");
    }

    public static void SessionStoped()
    {
        AnalyticsLog.Call("SessionStoped()");
    }

    public static void TrackPageBegin(string pageName)
    {
        AnalyticsLog.Call("TrackPageBegin(" + pageName + ")");
    }

    public static void TrackPageEnd(string pageName)
    {
        AnalyticsLog.Call("TrackPageEnd(" + pageName + ")");
    }
}

/// <summary>
/// Game-level session start and end.
/// </summary>
public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        AnalyticsLog.Call("OnStart(" + appId + ", " + channelId + ")");
    }

    public static void OnEnd()
    {
        AnalyticsLog.Call("OnEnd()");
    }
}

/// <summary>
/// The player's analytics account; SetAccount hands out one object per call.
/// </summary>
public class TDGAAccount
{
    private readonly string accountId;

    private TDGAAccount(string accountId)
    {
        this.accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        AnalyticsLog.Call("SetAccount(" + accountId + ")");
        return new TDGAAccount(accountId);
    }

    public void SetAccountName(string accountName)
    {
        AnalyticsLog.Call("account " + accountId + " SetAccountName(" + accountName + ")");
    }

    /// <summary>
    /// Takes any enum: the account-type enum is declared by the game itself, which this library
    /// cannot see.
    /// </summary>
    public void SetAccountType(System.Enum accountType)
    {
        AnalyticsLog.Call("account " + accountId + " SetAccountType(" + accountType + ")");
    }

    public void SetGameServer(string gameServer)
    {
        AnalyticsLog.Call("account " + accountId + " SetGameServer(" + gameServer + ")");
    }

    public void SetGender(Gender gender)
    {
        AnalyticsLog.Call("account " + accountId + " SetGender(" + gender + ")");
    }

    public void SetLevel(int level)
    {
        AnalyticsLog.Call("account " + accountId + " SetLevel(" + level + ")");
    }
}

/// <summary>
/// Item purchases and uses.
/// </summary>
public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        AnalyticsLog.Call("OnPurchase(" + item + ", " + itemNumber + ", " + priceInVirtualCurrency + ")");
    }

    public static void OnUse(string item, int itemNumber)
    {
        AnalyticsLog.Call("OnUse(" + item + ", " + itemNumber + ")");
    }
}

/// <summary>
/// Mission (task) completion.
/// </summary>
public static class TDGAMission
{
    public static void OnCompleted(string missionId)
    {
        AnalyticsLog.Call("OnCompleted(" + missionId + ")");
    }
}

/// <summary>
/// Virtual-currency rewards.
/// </summary>
public static class TDGAVirtualCurrency
{
    public static void OnReward(double currencyAmount, string reason)
    {
        AnalyticsLog.Call("OnReward(" + currencyAmount + ", " + reason + ")");
    }
}
