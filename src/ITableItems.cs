/// <summary>
/// 接口约定 -1
/// </summary>
public interface ITableItems
{
    /// <summary>
    /// The item's key as a 64-bit integer.
    /// </summary>
    long Key();
}
