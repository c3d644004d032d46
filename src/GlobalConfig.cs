/*
 * Loads startup settings from an XML source and copies them into static Global fields. The
 * constructor asks XMLServerUtil for the keys in configlist. init builds an instance and stops
 * with an error log if nothing was read. Otherwise it walks configlist in order and assigns each
 * non-empty value through its switch case. getGlobalValue gives keyed access to the raw strings on
 * an instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 全局配置文件
/// </summary>
public class GlobalConfig
{
    /// <summary>
    /// 游戏log界面配置集合
    /// </summary>
    private Dictionary<string, string> configDic;
    /// <summary>
    /// 游戏log界面配置无法集合, 集合中的参数属性需要重启应用程序才能生效 
    /// </summary>
    private static Dictionary<string, int> gc;

    /// <summary>
    /// The keys init reads from the settings; each has its case in init's switch.
    /// </summary>
    string[] configlist = new string[] {
        "id",
        "login_type",
        "START_REGISTOR_TOKEN",
        "START_LOGIN_TOKEN",
        "LAST_TOKEN",
        "miID",
        "mipkey"
        , "serverIP"
        , "serverPort"
        ,"is_select_server"
        ,"resourceUrl"
        ,"Is_Not_Open_TalkingData"
        ,"Channel_Id"
        ,"App_Analytics_Id"
        ,"Game_Analytics_Id"
    };

    public GlobalConfig(string globalName)
    {
        configDic = XMLServerUtil.ReadXML(globalName, configlist);

    }

    /// <summary>
    /// Returns null for an absent key rather than throwing.
    /// </summary>
    public string getGlobalValue(string key)
    {
        if (configDic.ContainsKey(key))
            return configDic[key];
        else
            return null;
    }

    public static void init(string name)
    {
        GlobalConfig gc = new GlobalConfig(name);
        // A null or empty result ends init before any Global field is touched, so every field
        // keeps its previous value.
        if (gc.configDic == null || gc.configDic.Count < 1)
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "初始化配置文件失败!!");
            return;
        }
        Log4NetUitl.Logs(LevelLog.Debug, "==GlobalConfig===gc.configDic.Count===" + gc.configDic.Count);
        for (int i = 0; i < gc.configlist.Length; i++)
        {
            string key = gc.configlist[i];
            // A missing key or an empty value leaves the matching Global field as it was, so
            // earlier values survive a partial file.
            if (!gc.configDic.ContainsKey(key))
                continue;
            string value = gc.configDic[key];
            if (value == null || value.Equals(string.Empty) || value.Length < 1)
            {
                continue;
            }
            // A key with no case below is read but not assigned anywhere.
            switch (key)
            {
                case "login_type":
                    Global.login_type = value;
                    break;
                case "START_REGISTOR_TOKEN":
                    Global.START_REGISTOR_TOKEN = value;
                    break;
                case "START_LOGIN_TOKEN":
                    Global.START_LOGIN_TOKEN = value;
                    break;
                case "LAST_TOKEN":
                    Global.LAST_TOKEN = value;
                    break;
                case "miID":
                    Global.miID = value;
                    break;
                case "mipkey":
                    Global.mipkey = value;
                    break;
                case "serverIP":
                    Log4NetUitl.Logs(LevelLog.Debug, "==GlobalConfig===init===serverIP===" + value);
                    Global.ServerIP = value;
                    break;
                case "serverPort":
                    Global.ServerPort = value;
                    break;
                case "is_select_server":
                    // bool.Parse accepts only "true" or "false" in any letter case. Any other text
                    // throws FormatException out of init, which leaves the keys after this one
                    // unassigned.
                    Global.IS_SELECT_SERVER = bool.Parse(value);
                    break;
                case "resourceUrl":
                    Global.ResourceUrl = value;
                    break;
                case "Is_Not_Open_TalkingData":
                    Global.Is_Not_Open_TalkingData = bool.Parse(value);
                    break;
                case "Channel_Id":
                    Global.Channel_Id = value;
                    break;
                case "App_Analytics_Id":
                    Global.App_Analytics_Id = value;
                    break;
                case "Game_Analytics_Id":
                    Global.Game_Analytics_Id = value;
                    break;
            }
        }
        gc = null;


    }

}
