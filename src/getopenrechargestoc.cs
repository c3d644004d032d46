
/**
 * 打开充值
 * state 返回 1 正常 -1 服务器状态未开放 -2 账号非法 -3 未知错误
 */
public class GetOpenRechargeSTOC : LinkReadAndWritePacket
{
    private sbyte state;
    string param1;
    string param2;
    public GetOpenRechargeSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }
    public override void process()
    {
        // Body order: a state byte, then two UTF strings.
        state = readByte();
        param1 = readUTF();
        param2 = readUTF();
        logic();
    }

    private void logic()
    {

        GlobalRecharge.State = state;
        Log4NetUitl.Logs(LevelLog.Debug, "state" + state);
        // When a latch is waiting, state goes into its parameter before CountDown, and then the
        // latch is removed from DownLatchManager. Without a latch, only the static state and the
        // log change.
        if (GameRechargeManager.latch != null)
        {
            GameRechargeManager.latch.parameter = state;
            GameRechargeManager.latch.CountDown();
            DownLatchManager.RemoveLatch(GameRechargeManager.latch);
        }
    }
}
