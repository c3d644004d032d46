/// <summary>
/// Base of the managers: one instance of T for the whole client, made on first use. The instance
/// is the same one that Singleton&lt;T&gt;.Instance gives.
/// </summary>
public abstract class ManagerClass<T>
{
    public static T Instance
    {
        get { return SingletonStore.Get<T>(); }
    }
}
