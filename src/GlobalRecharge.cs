/*
 * Holds static recharge settings: a map from in-game item ids to store product ids, the platform
 * code sent with orders, and open-state flags read by the shop code. init fills the map, which
 * starts empty, so lookups return nothing until it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// -----------------------------
//充值管理
/// -----------------------------
/// </summary>
public static class GlobalRecharge
{

    //GooglePlayId保存
    private static Dictionary<int, string> googlePayDic = new Dictionary<int, string>();
   
    /// <summary>
    /// Fallback platform, returned by PlatformId only when running on neither iPhone nor Android.
    /// </summary>
    private static Platform platformId = Platform.IPhonePlayer;

    public static string getOrderId = "ORDER_ID_PLACEHOLDER";

    public static string getToken = "PURCHASE_TOKEN_PLACEHOLDER";

    /// <summary>
    /// Dictionary.Add makes a second call throw ArgumentException on key 8.
    /// </summary>
    public static void init()
    {
        googleInit();
    }

    private static void googleInit()
    {
        googlePayDic.Add(8, "jb_1");

        // Only the product id for key 9 differs by platform, and only in letter case.
        if (Application.platform ==RuntimePlatform.IPhonePlayer)
        {
            googlePayDic.Add(9, "Jb_2");
        }
        else
        {
            googlePayDic.Add(9, "jb_2");
        }
        
        googlePayDic.Add(10, "jb_3");
        googlePayDic.Add(11, "jb_4");
        googlePayDic.Add(12, "jb_5");
        googlePayDic.Add(13, "jb_6");
    }




    private static string param1;

    private static string param2;

    /// <summary>
    /// Returns null for an unmapped id; both buy methods in GooglePlayShopping stop when they get
    /// null.
    /// </summary>
    public static string getGoogleItem(int itemId)
    {
        string googleItemId = null;
        if (googlePayDic.ContainsKey(itemId))
        {
            googleItemId = googlePayDic[itemId];
        }

        
        Debug.Log("游戏内物品id集合长度为 ："+googlePayDic.Count);

       
        return googleItemId;
    }

    /// <summary>
    /// 根据商店商品id获取游戏内物品id
    /// </summary>
    /// <param name="googleItemId"></param>
    /// <returns></returns>
    public static int getGooleGameId(string googleItemId)
    {
        // Reverse lookup by a case-sensitive linear scan; returns the first matching key, or -1
        // when none matches.
        int outId = -1;

        foreach (KeyValuePair<int, string> kvp in googlePayDic) 
        {
            if (kvp.Value.Equals(googleItemId))
            {
                outId = kvp.Key;
                break;
            }
        }

        return outId;
    }


    

    /// <summary>
    /// 平台
    /// </summary>
    public static Platform PlatformId
    {
        get
        {

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Platform.IPhonePlayer;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
               // On Android the store follows Global.login_type: a value containing "2" selects
               // Google, any other selects Hw.
               if  (Global.login_type.Contains("2")) {
                    return Platform.Google;
                }
               else {

                   return Platform.Hw;
               }
            }
            else
            {
                return platformId;
            }
          

        }
    }




    /// <summary>
    /// Starts at 1, the value that GameRechargeManager.isSureRecharge treats as open.
    /// </summary>
    private static sbyte state = 1;

    public static sbyte State
    {
        get { return state; }
        set { state = value; }
    }

    public static string Param1
    {
        get { return param1; }
        set { param1 = value; }
    }

    public static string Param2
    {
        get { return param2; }
        set { param2 = value; }
    }

    private static sbyte state_play;

    public static sbyte State_play
    {
        get { return state_play; }
        set { state_play = value; }
    }
}
