/*
 * Provides localized text lookup. Language rows carry an ID with Chinese and English strings, and
 * LanguagesManager maps each ID to its row position, so GetItem returns the column for the current
 * language setting and falls back to the ID itself when no row matches.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;




[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Language : ITableItem
{
    public string ID;
    public string Chinese;
    public string English;

    public int Key()
    {
        // Every row returns 0 here, so lookups by ID go through mStringIdMap instead.
        return 0;
    }
}

public class LanguagesManager : TableManager<Language, LanguagesManager>
{
    public LanguagesManager()
        : base()
    {
        Language[] arr = GetAllItem();

        int index = 0;
        foreach (Language lang in arr)
        {
            // Maps each ID to its array position; when an ID repeats, the later position wins.
            mStringIdMap[lang.ID] = index++;
        }
    }

    public override string TableName()
    {
        return "Language";
    }

    /// <summary>
    /// Like any C# field initializer, this runs before the base constructor, so the map already
    /// exists when the constructor body fills it.
    /// </summary>
    private Dictionary<string, int> mStringIdMap = new Dictionary<string, int>();

    /// <summary>
    /// 获取多语言字符串
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetItem(string key)
    {
        int idx;
        Language[] arr = GetAllItem();
        if (mStringIdMap.TryGetValue(key, out idx))
        {
            // Any setting other than ZH_CN gets the English column.
            if(Global.S_UseLanguage == Multilingual.ZH_CN)
            {
            return arr[idx].Chinese;
            }else{
            return arr[idx].English;
            }
        }
        // For example, GetItem("Start") with no such row returns "Start" unchanged.
        return key;
		}
}
