
/**
 * 发送订单到服务器 返回 1 服务器已经收到订单 0  没有收到订单    
 */
public class RechargeOrderSTOC : LinkReadAndWritePacket
{

    private sbyte state;

    public RechargeOrderSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        state = readByte();//1 服务器已经收到订单 0  没有收到订单
        logic();
    }


    /**
     * 处理逻辑
     */
    private void logic()
    {
        Player.addLinkReadAndWrite(this);
        // GlobalRecharge.State_play takes the state as soon as the packet is read, not in
        // socketProcess.
        GlobalRecharge.State_play = state;
    }
    /**
     * 处理
     */
    public override void socketProcess()
    {
        // Only state 1 counts as received; 0 or any other value shows the not-received message.
        if (state == 1)
        {

            Window<MessageBoxWnd>.Instance.Show("服务器已经收到订单请稍后...", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("没有收到订单", MessageBoxWnd.StyleExt.Alpha);
        }
        base.socketProcess();
    }
}
