/// <summary>
/// One instance of T for the whole client, made on first use (T may keep its constructor
/// non-public). Shares its instances with ManagerClass&lt;T&gt;.
/// </summary>
public abstract class Singleton<T>
{
    public static T Instance
    {
        get { return SingletonStore.Get<T>(); }
    }
}
