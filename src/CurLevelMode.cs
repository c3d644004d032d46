/// <summary>
/// Two level modes, implicitly numbered PVEMode as 0 and PVPMode as 1.
/// </summary>
public enum CurLevelMode
{
    PVEMode,
    PVPMode
}
