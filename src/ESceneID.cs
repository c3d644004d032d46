/// <summary>
/// Scene identifiers spaced by thousands, with zero kept for Invalid.
/// </summary>
public enum ESceneID
{
    Invalid = 0,
    Startup = 1000,
    A_FirstGameGuide = 2000,
    CreateRole = 3000,
    Main = 4000,
    PVP = 5000
}
