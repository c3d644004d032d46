/// <summary>
/// 玩家签到
/// code 302
/// </summary>
public class SignSTOC : LinkReadAndWritePacket
{
    public sbyte type;
    public SignSTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        type = readByte();
        logic();
    }
    private void logic()
    {
        // Type 1 marks Player signed and adds one to SignSum before any window is checked.
        if (type==1)
        {
            Player.IsSign=true;
            Player.SignSum++;
        }
        // When SignWnd is open it only receives the type, and no request is sent.
        if(Window<SignWnd>.Exist)
        {
            Window<SignWnd>.Instance.type = type;
        }else
       { 
        // If Player is not signed, SignWnd opens, unless IsReceiveTaskSTOC.type is 1, in which
        // case that value becomes 2 instead.
        if (!Player.IsSign)
        {
                if (!Window<SignWnd>.Exist && IsReceiveTaskSTOC.type != 1)
                {
                    Window<SignWnd>.Instance.Open();
                }else
                {
                    IsReceiveTaskSTOC.type = 2;
                }
            }
            else
        {
                // If Player is signed and no SignWnd is open, the task status request goes out and
                // the method returns, skipping the GameStartWnd check.
                IsReceiveTaskCTOS.sendIsREceiverTaskCTOS();
                return;
        }
            if (Window<GameStartWnd>.Exist)
            {
                IsReceiveTaskCTOS.sendIsREceiverTaskCTOS();
            }
        }
    }
}
