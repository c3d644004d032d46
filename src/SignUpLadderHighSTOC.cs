/**
 * 报名高端场
 */
public class SignUpLadderHighSTOC : LinkReadAndWritePacket
{
    private bool isState;
    private long nowTime;
    private sbyte type;

    public SignUpLadderHighSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        // Fields arrive in this order: boolean, long, byte.
        isState = readBoolean();
        nowTime = readLong();
        type = readByte();
        
        logic();
    }

    /**
     * 处理逻辑
     */
    private void logic()
    {
        // This only queues the packet; the signUpLadderS2C call happens in socketProcess.
        Player.addLinkReadAndWrite(this);
    }

    /**
     * 处理
     */
    public override void socketProcess()
    {
        ManagerClass<LadderLogicManager>.Instance.signUpLadderS2C(isState, nowTime,type);
        base.socketProcess();
    }

    /// <summary>
    /// Fakes a successful sign-up stamped with Player.NowTime, leaves type at its default of 0 and
    /// queues it. It then builds a ResetMatchSTOC with code 1512 and no data and fills it through
    /// its TestLadder.
    /// </summary>
    public void TestLadder()
    {
        isState = true;
        nowTime = U.ConvertDateTimeInt(Player.NowTime);
        logic();
        if (isState)
        {
            ResetMatchSTOC rms = new ResetMatchSTOC(1512, null);
            rms.TestLadder();
        }
    }
}
