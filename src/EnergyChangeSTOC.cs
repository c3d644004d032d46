/// <summary>
/// 体力数值的改变
/// </summary>
public class EnergyChangeSTOC : LinkReadAndWritePacket
{
    private int energy;
    public EnergyChangeSTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        energy = readInt();
        logic();
    }
    void logic()
    {
        // Assigns the read int to Player.Physical, replacing the earlier value rather than adding
        // to it.
        Player.Physical = energy;
    }
}
