/// <summary>
/// What the point window was opened for.
/// </summary>
public enum SEL
{
    DEF,
    ADD,
    DEL,
    DELETE = DEL,
    MANAGER = DEL
}

/// <summary>
/// Tabs of the point shop: official, players', newest.
/// </summary>
public enum SELTAB
{
    GuanFang,
    Player,
    XinXian
}

/// <summary>
/// Upload window mode.
/// </summary>
public enum SELECT
{
    UPLOAD,
    ORDINARY
}

/// <summary>
/// Tabs of the mail window.
/// </summary>
public enum MEAILTABLE
{
    SYSTEM,
    FOLLOW,
    EXCHANGE
}

/// <summary>
/// The windows that show the player's own points.
/// </summary>
public enum SelfPointEnum
{
    Default,
    UploadPointWnd,
    ShowPointWnd,
    PointShowListWnd,
    PointShowWnd,
    UploadWnd,
    EditPointPacketWnd
}

/// <summary>
/// The windows that show the player's own levels.
/// </summary>
public enum SelfCardEnum
{
    UploadRecordWnd
}

/// <summary>
/// Store platform of a recharge.
/// </summary>
public enum Platform
{
    Google = 1,
    IPhonePlayer = 2,
    Hw = 3
}

/// <summary>
/// Language of the language table.
/// </summary>
public enum Multilingual
{
    ZH_CN,
    EN_US
}

/// <summary>
/// Rows of the sprite-language table (LocalizationUtil.GetLocalizationIMG takes the row number).
/// </summary>
public enum LangType
{
    Type6 = 6,
    Type7 = 7
}

/// <summary>
/// Platform type of a login (LoginCTOS): an own account, or a platform sign-in.
/// </summary>
public enum PlatformType
{
    Android = 0
}

/// <summary>
/// Values of Global.GameState (0 login, 1 in the game, 2 connection failed).
/// </summary>
public enum GameState
{
    GAME_ING = 1
}

/// <summary>
/// Where a homemade level was entered from (Player.Entrystatus).
/// </summary>
public enum EntryType
{
    Mail = 1
}

/// <summary>
/// Battle types (Player.Battletype).
/// </summary>
public enum InstanceType
{
    PaperLetter = 4
}

/// <summary>
/// How flowers are given (AddFlowersCTOS typePraise).
/// </summary>
public enum AddFlowerType
{
    Sale = 2
}

/// <summary>
/// Leaderboards of the store's game service.
/// </summary>
public enum GooglePHBType
{
    integral
}

/// <summary>
/// Request codes without a reply class; as everywhere, a request is its reply's code minus one.
/// </summary>
public enum EmProtocol
{
    /// <summary>
    /// Delete works; DeleteIcoDataSTOC answers with 1306.
    /// </summary>
    EmdeleteIcoDataMsg = 1305,
    /// <summary>
    /// Praise a homemade level; the next free code of the homemade-level range (replies up to 1354).
    /// </summary>
    EmHomemadeShutClickPraiseMsg = 1355
}

public class EnumStructData
{
    /// <summary>
    /// Reward types of the ladder; the default one has no type marker.
    /// </summary>
    public enum RewardTiantiDynType
    {
        DEFAULT = 0
    }

    /// <summary>
    /// Which window opened the player-info window (PublicMethod.type_active).
    /// </summary>
    public enum Personal_Type
    {
        LADDER = 7
    }
}
