/// <summary>
/// A prop held by a ladder role and the time it still lasts.
/// </summary>
public class LadderHighProp
{
    private int itemId;

    private float surplusTime;

    public LadderHighProp(int itemId, float surplusTime)
    {
        this.itemId = itemId;
        this.surplusTime = surplusTime;
    }

    public int ItemId
    {
        get { return itemId; }
        set { itemId = value; }
    }

    public float SurplusTime
    {
        get { return surplusTime; }
        set { surplusTime = value; }
    }
}
