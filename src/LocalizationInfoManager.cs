/*
 * Indexes LocalizationInfo rows by ID in a dictionary that the constructor builds once. It offers
 * an exact lookup and a linear lookup that treats escaped newlines in stored IDs as real ones.
 */
using System;
using System.Collections.Generic;

public class LocalizationInfoManager : TableManager<LocalizationInfo, LocalizationInfoManager>
{
    Dictionary<string, LocalizationInfo> localizationDic = new Dictionary<string, LocalizationInfo>();

    public LocalizationInfoManager()
        : base()
    {
        LocalizationInfo[] allItems = this.GetAllItem();
        foreach (LocalizationInfo item in allItems)
        {
            // Add throws on a repeated ID, so the table's IDs must be unique or construction
            // fails.
            localizationDic.Add(item.ID, item);
        }
    }

    public LocalizationInfo getLocalizationInfo(string strKey)
    {
        if (localizationDic.ContainsKey(strKey))
        {
            return localizationDic[strKey];
        }
        else
        {
            // A missing key gives null rather than throwing.
            return null;
        }
    }

    public LocalizationInfo getLocalizationInfoInString(string strKey)
    {
        foreach (KeyValuePair<string, LocalizationInfo> idAndInfo in localizationDic)
        {
            // Turns each backslash followed by n into a newline, so a stored ID written as A\nB
            // matches a key that holds a real line break. The first match found is returned.
            string newID = idAndInfo.Key.Replace("\\n", "\n");
            if (newID == strKey)
            {
                return localizationDic[idAndInfo.Key];
            }
        }
        return null;
    }

    public override string TableName()
    {
        return "Localizations";
    }
}
