/*
 * Translates text keys and sprite names into the language chosen by Global.localizationType, and
 * falls back to the input when no translation exists. getKey and getString share the same
 * selection rules but use different lookups on LocalizationInfoManager. getString also unescapes
 * its result. SendMultilingualTypes reports the current language type to the server.
 */
using UnityEngine;

public static class LocalizationUtil
{

    /// <summary>
    /// 根據文字獲取本地化文本
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string getKey(string text)
    {

        if (text == null || text.Equals(string.Empty))
        {
            return text;
        }
        LocalizationInfo info = Singleton<LocalizationInfoManager>.Instance.getLocalizationInfo(text);
        if (info == null)
        {
            return text;
        }
        string strReturn = null;

        // Type 1 picks Chinese, type 3 returns the ID itself, and every other value picks English.
        switch (Global.localizationType)
        {
            case 1:
                strReturn = info.Chineses;
                break;
            case 3:
                strReturn = info.ID;
                break;
            default:
                strReturn = info.English;
                break;
        }
        // An empty translation falls back to the input, so non-empty input never yields empty
        // text.
        if (strReturn == null || strReturn.Equals(string.Empty))
        {
            strReturn = text;
        }
        return strReturn; 
    }


    /// <summary>
    /// 圖片切換多語言並根據類型返回相對應的字符串
    /// </summary>
    /// <param name="id"></param>
    /// <param name="scriptName"></param>
    /// <returns></returns>
    public static string GetLocalizationIMG(int id, string scriptName)
    {
        string strReturn = scriptName;
        SpriteLanguage[] spriteLanguages = Singleton<SpriteLanguagesManager>.Instance.Getlanguages();
        // id is 1-based: valid values run from 1 to the array length, and 0 or anything larger
        // throws IndexOutOfRangeException.
        SpriteLanguage spriteLanguage = spriteLanguages[id - 1];

        if (spriteLanguage == null)
        { 
            return strReturn;
        }
        // Here type 2 picks English, and any type other than 1 or 2 keeps scriptName.
        switch (Global.localizationType)
        {
            case 1:
                strReturn = spriteLanguage.Chain;
                break;
            case 2:
                strReturn = spriteLanguage.English; 
                break;
        }
        // A null entry for the chosen language falls back to the Chinese field.
        if (strReturn == null)
        {
            strReturn = spriteLanguage.Chinese; 
        }
        if (strReturn.Length < 1 || strReturn.Equals(string.Empty))
        {
            strReturn = scriptName;
        }

        return strReturn;
    }


    public static string getString(string text)
    {
        if (text == null || text.Equals(string.Empty))
        {
            return text;
        }
        LocalizationInfo info = Singleton<LocalizationInfoManager>.Instance.getLocalizationInfoInString(text);
        if (info == null)
        {
            Log4NetUitl.Logs(LevelLog.Debug, "==LocalizationUtil=notKey=" + text);
            return text;
        }
        string strReturn = null;

        switch (Global.localizationType)
        {
            case 1:
                strReturn = info.Chineses;
                break;
            case 3:
                strReturn = info.ID;
                break;
            default:
                strReturn = info.English;
                break;
        }
        if (strReturn == null || strReturn.Equals(string.Empty))
        {
            strReturn = text;
            Log4NetUitl.Logs(LevelLog.Debug, "==LocalizationUtil=notKey=" + text);
        }
        else 
        {
            // Regex.Unescape turns escape sequences stored as text into real characters, so a
            // stored backslash followed by n becomes a line break.
            strReturn = System.Text.RegularExpressions.Regex.Unescape(strReturn);
        }
        return strReturn; 
    }

    /// <summary>
    /// 发送当前语言类型到服务器
    /// </summary>
    public static void SendMultilingualTypes()
    {
        // The language type is narrowed to sbyte, so a value outside -128 to 127 wraps.
        GetLanguageTypeCTOS getLanguageTypeCTOS = new GetLanguageTypeCTOS((sbyte)Global.localizationType);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getLanguageTypeCTOS.getWriteData(), true);
    }
}
