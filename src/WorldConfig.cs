/*
 * Loads the game's config tables and answers lookups on them. loadData fills one dictionary per
 * table through ConfigTools.ReadFileLoadOb, which calls back into getObjectInfo to create row
 * objects, then builds a sorted list of OpenModular ids used as level thresholds. The open-module
 * queries turn each row's Modular text into ids with StringTools helpers, using '#' as the
 * separator.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Linq;

/// <summary>
/// -- ======================================================
/// -- @des 	: 游戏世界配置管理
/// -- @date 	: 2013-08-12
/// -- @update 	: 2013-08-12
/// -- ======================================================
/// </summary>
public static class WorldConfig
{
    private static Dictionary<int, TestTableInfo> testDic =
        new Dictionary<int, TestTableInfo>();

    private static Dictionary<int, OpenModularInfo> openModularDic =
     new Dictionary<int, OpenModularInfo>();

    public static void loadData()
    {
        // Each table must load: a null result replaces the dictionary, and initOpenModular then
        // fails on its Keys.
        testDic = ConfigTools.ReadFileLoadOb<int, TestTableInfo>("TestTable");

        openModularDic = ConfigTools.ReadFileLoadOb<int, OpenModularInfo>("OpenModular");

        initOpenModular();
    }

    /// <summary>
    /// 获取类的对象
    /// </summary>
    /// <param name="ojName">文件名字</param>
    /// <returns></returns>
    public static object getObjectInfo(string ojName)
    {
        // Looks up a global-namespace type named by the table name plus Info in this assembly, by
        // exact name, and falls back to direct construction for the two known classes; any other
        // name gives null.
        ojName += "Info";
        Assembly assembly = Assembly.GetExecutingAssembly();
        object ob = assembly.CreateInstance(ojName);
        if (ob != null)
        {
            return ob;
        }
        else
        {
            switch (ojName)
            {
                case "TestTableInfo":
                    return new TestTableInfo();
                case "OpenModularInfo":
                    return new OpenModularInfo();
                default:
                    return null;
            }
        }
    }

    public static TestTableInfo getItemLadderInfo(int id)
    {
        if (testDic.ContainsKey(id) == true)
        {
            TestTableInfo itemLadderInfo = testDic[id];
            return itemLadderInfo;
        }
        return null;
    }

    public static Dictionary<int, TestTableInfo> getTestDic()
    {
        return testDic;
    }


    private static List<int> openModularList = new List<int>();


    //根据id获取开放等级的模块
    private static OpenModularInfo getItemModularInfo(int id)
    {
        if (openModularDic.ContainsKey(id) == true)
        {
            OpenModularInfo itemLadderInfo = openModularDic[id];
            return itemLadderInfo;
        }
        return null;
    }

    private static void initOpenModular()
    {
        // Keys are appended without clearing, so each loadData call adds them again.
        foreach (int keys in openModularDic.Keys)
        {
            openModularList.Add(keys);
        }

        openModularList.Sort();
    }

    /// <summary>
    /// Picks the largest threshold not above level from the sorted list: thresholds 1, 5 and 10
    /// with level 7 give 5. A level below the first threshold leaves 0, which returns null unless a
    /// row has id 0.
    /// </summary>
    public static int[] getOpenModularLevel(int level)
    {


        int keyValue = 0;
        for (int i = 0; i < openModularList.Count; i++)
        {
            if (level >= openModularList[i])
            {
                keyValue = openModularList[i];
            }
            else
            {
                break;
            }
        }

        OpenModularInfo itemLadderInfo = getItemModularInfo(keyValue);
        if (itemLadderInfo == null)
        {
            return null;
        }
        int[][] intArr = StringTools.getIntConversion(itemLadderInfo.Modular, "#");
        int[] modelArr = StringTools.integrationArray(intArr);

        return modelArr;
    }

    /// <summary>
    /// Returns the smallest row id whose module list contains modelId, or 999 when none does; for
    /// example, module 4 listed under ids 5 and 10 gives 5.
    /// </summary>
    public static int GetModularOpenLevel(int modelId)
    {
        int nowLevel = 999;
        foreach (int keys in openModularDic.Keys)
        {
            OpenModularInfo itemModularInfo = openModularDic[keys];
            int[][] intArr = StringTools.getIntConversion(itemModularInfo.Modular, "#");
            List<int> modelList = StringTools.integrationArray(intArr).ToList();
            if (modelList.Contains(modelId) && nowLevel > itemModularInfo.Id)
            {
                nowLevel = itemModularInfo.Id;
            }
        }
        
        return nowLevel;
    }
}
