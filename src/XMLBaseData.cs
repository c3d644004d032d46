/// <summary>
/// Base for data objects whose Clone returns a shallow member-wise copy.
/// </summary>
public abstract class XMLBaseData
{

    protected XMLBaseData() { }
    public virtual XMLBaseData Clone()
    {
        return (XMLBaseData)base.MemberwiseClone();
    }
}
