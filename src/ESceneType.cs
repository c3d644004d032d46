/// <summary>
/// Scene kinds numbered 0 to 6; Max equals the count of values before it.
/// </summary>
public enum ESceneType
{
    Invalid,
    Startup,
    GameGuide,
    CreateRole,
    Main,
    PVP,
    Max
}
