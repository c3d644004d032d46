/// <summary>
/// Window contract: reports the name of its prefab and can be closed.
/// </summary>
public interface IWindow
{
    string getPrefabName();

    void close();
}
