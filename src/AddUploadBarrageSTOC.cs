/// <summary>
/// Applies the server's verdict on a submitted barrage. It reads one success flag and copies it to
/// the level result windows and the flowers window when they are open. It then shows a message box.
/// </summary>
public class AddUploadBarrageSTOC : LinkReadAndWritePacket
{
    bool isSuccess;
    public AddUploadBarrageSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        isSuccess = readBoolean();
        logic();
    }

    private void logic()
    {
        if (isSuccess)
        {
            if (Window<LevelSucceedWnd>.Exist)
            {
                Window<LevelSucceedWnd>.Instance.isSuc = isSuccess;
            }
            if (Window<LevelFailureWnd>.Exist)
            {
                Window<LevelFailureWnd>.Instance.isSuc = isSuccess;
            }
            if (Window<FlowersWnd>.Exist)
            {
                Window<FlowersWnd>.Instance.ShowDanmu(isSuccess);
            }
            Window<SettingBarrageUI>.Instance.Close(true);
            // The Alpha-style box and closBarrge are used only when the upload run window is open
            // and no result or flowers window is. Any of those windows forces an OK box instead.
            if (Window<UploadGameRunWnd>.Exist && !Window<LevelSucceedWnd>.Exist && !Window<LevelFailureWnd>.Exist && !Window<FlowersWnd>.Exist)
            {
                Window<UploadGameRunWnd>.Instance.closBarrge();
                Window<MessageBoxWnd>.Instance.Show("发送成功", MessageBoxWnd.StyleExt.Alpha);
            }
            else
            {
                Window<MessageBoxWnd>.Instance.Show("发送成功", MessageBoxWnd.Style.OK);
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("发送失败", MessageBoxWnd.Style.OK);
        }
    }
}
