/// <summary>
/// A table source's contract: a name string plus its data as an untyped object.
/// </summary>
public interface ITableManagers
{
    string TableName();

    object TableData { get; }
}
