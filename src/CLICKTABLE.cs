/// <summary>
/// Three click targets, implicitly numbered 0, 1 and 2 in declaration order.
/// </summary>
public enum CLICKTABLE
{
    GUARD,
    DYNAMIC,
    FLOWERS
}
