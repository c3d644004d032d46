using System.IO;
using UnityEngine;

/// <summary>
/// Client-wide settings and state. GlobalConfig fills the start settings from global.xml, the login
/// and enter-game replies fill the server addresses.
/// </summary>
public static class Global
{
    /// <summary>
    /// Item ids of the bag items (GetBagGoodsSTOC).
    /// </summary>
    public enum ITEM_NO
    {
        X2 = 103,
        WACH = 104,
        BOMB = 105,
        PULL = 106,
        GlASS = 107,
        SHIELD = 108,
        JINMO = 109,
        STAR = 110,
        IPHONE = 111,
        REFRIGERATOR = 112,
        FLOWER = 300
    }

    /// <summary>
    /// Values of localizationType (see LocalizationUtil).
    /// </summary>
    public enum Language
    {
        Chinese = 1,
        English = 2
    }

    /// <summary>
    /// Fight types of ClientBattleSTOC.
    /// </summary>
    public enum GAME_TYPE
    {
        DATA = 1
    }

    #region start settings (global.xml)
    public static string login_type = "0";
    public static string START_REGISTOR_TOKEN = string.Empty;
    public static string START_LOGIN_TOKEN = string.Empty;
    public static string LAST_TOKEN = string.Empty;
    public static string miID = string.Empty;
    public static string mipkey = string.Empty;
    /// <summary>
    /// Host and port of the login server.
    /// </summary>
    public static string ServerIP = "127.0.0.1";
    public static string ServerPort = "8080";
    /// <summary>
    /// When true the player picks the game server; otherwise the first open one is entered.
    /// </summary>
    public static bool IS_SELECT_SERVER = false;
    public static bool Is_Not_Open_TalkingData = true;
    public static string Channel_Id = string.Empty;
    public static string App_Analytics_Id = string.Empty;
    public static string Game_Analytics_Id = string.Empty;
    /// <summary>
    /// The server the version check and the table download fetch their files from.
    /// </summary>
    public static string ResourceUrl = string.Empty;
    #endregion

    /// <summary>
    /// The login server, built from ServerIP and ServerPort.
    /// </summary>
    public static string LOGIN_SERVER_URL
    {
        get { return "http://" + ServerIP + ":" + ServerPort + "/"; }
    }

    #region addresses from the login and enter-game replies
    /// <summary>
    /// Game server (http) and socket host chosen in the server list.
    /// </summary>
    public static string AreaUrl = string.Empty;
    public static string AreaSocketUrl = string.Empty;
    /// <summary>
    /// Resource (web) server.
    /// </summary>
    public static string tomcatUrlIp = string.Empty;
    public static string tomcatUrlPort = string.Empty;
    /// <summary>
    /// Picture (ftp) server.
    /// </summary>
    public static string ftpUrlIp = string.Empty;
    public static string ftpUrlPort = string.Empty;
    public static string FtpUser = string.Empty;
    public static string FtpPwd = string.Empty;
    #endregion

    /// <summary>
    /// The resource server, built from tomcatUrlIp and tomcatUrlPort, ending in "/".
    /// </summary>
    public static string ServerUrl
    {
        get { return "http://" + tomcatUrlIp + ":" + tomcatUrlPort + "/"; }
    }

    /// <summary>
    /// The picture server, built from ftpUrlIp and ftpUrlPort, ending in "/".
    /// </summary>
    public static string FtpUrl
    {
        get { return "ftp://" + ftpUrlIp + ":" + ftpUrlPort + "/"; }
    }

    /// <summary>
    /// Extension of the pictures of a point package.
    /// </summary>
    public static string ATLAS_IMAGE_FORMAT = ".png";

    /// <summary>
    /// The picture chosen last.
    /// </summary>
    public static string ImgPath = string.Empty;

    /// <summary>
    /// 1 traditional Chinese, 2 English, 3 Chinese (the texts as written).
    /// </summary>
    public static int localizationType = 3;

    public static Multilingual S_UseLanguage = Multilingual.ZH_CN;

    /// <summary>
    /// 0 at login, 1 in the game, 2 when the connection failed.
    /// </summary>
    public static int GameState = 0;

    /// <summary>
    /// Platform type of the last login (LoginCTOS): 0 account, 1 platform sign-in.
    /// </summary>
    public static short PlatformType = 0;

    /// <summary>
    /// Failed sends in a row after which HttpMessage gives up and goes back to login.
    /// </summary>
    public static int SEND_MAX = 3;

    /// <summary>
    /// Which window opened the player-info window.
    /// </summary>
    public static int SeeOpenType = 0;

    /// <summary>
    /// Which screen opened the shop (0 none).
    /// </summary>
    public static int IsOpenGame = 0;

    public static bool quickBuyState = false;
    public static bool IsOpenSocket = false;
    public static bool IsClose = false;

    /// <summary>
    /// Folder of the point-package covers; the same as getAtlasDataPath, since the stickers
    /// downloaded here are uploaded again from there when the player makes a pack of them.
    /// </summary>
    public static string getCoverDataPath()
    {
        return GetFolder("atlas");
    }

    /// <summary>
    /// Writable data folder of the application.
    /// </summary>
    public static string getPersistentDataPath()
    {
        return GetFolder(null);
    }

    /// <summary>
    /// Folder of the point-package pictures.
    /// </summary>
    public static string getAtlasDataPath()
    {
        return GetFolder("atlas");
    }

    /// <summary>
    /// Folder of the ladder pictures, ending in "/".
    /// </summary>
    public static string GetLadderPath()
    {
        return GetFolder("ladder") + "/";
    }

    /// <summary>
    /// True while the connection to the server is broken (GameState 2): the guide then stops.
    /// </summary>
    public static bool isGap()
    {
        return GameState == 2;
    }

    /// <summary>
    /// Account type of the login type: "2" signs in with Google, "1" with Xiaomi, else an own account.
    /// </summary>
    public static AccountType GetAccountType()
    {
        if (login_type != null && login_type.Contains("2"))
        {
            return AccountType.GOOGLE;
        }
        if (login_type != null && login_type.Contains("1"))
        {
            return AccountType.XIAOMI;
        }
        return AccountType.ZICE;
    }

    private static string GetFolder(string name)
    {
        string path = Application.persistentDataPath;
        if (name != null)
        {
            path = path + "/" + name;
        }
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        return path;
    }
}
