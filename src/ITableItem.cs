/// <summary>
/// A row of an int-keyed table.
/// </summary>
public interface ITableItem
{
    /// <summary>
    /// The row's key.
    /// </summary>
    int Key();
}
