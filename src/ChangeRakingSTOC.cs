/// <summary>
/// Reads a role id and a count, then calls Dianzan on the level success window if it is open;
/// neither value is passed on.
/// </summary>
public class ChangeRakingSTOC : LinkReadAndWritePacket
{
    private long roleId;

    private int count;
    public ChangeRakingSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        roleId = readLong();
        count = readInt();
        logic();
    }

    public void logic()
    {
        if (Window<LevelSucceedWnd>.Exist)
        {
            Window<LevelSucceedWnd>.Instance.Dianzan();
        }
    }
}
