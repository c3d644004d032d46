/**
 * 切换下载类型
 */
public class DownloadTypeSTOC : LinkReadAndWritePacket
{
    /** 地图排号id */
    private int regionUUId;
    /** 玩家id */
    private long roleId;
    /** 下载类型 */
    private sbyte downType;

    public DownloadTypeSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        // Wire order: int map id, long player id, byte download type.
        regionUUId = readInt();
        roleId = readLong();
        downType = readByte();

        logic();
    }

    /**
     * 处理逻辑
     */
    private void logic()
    {
        Player.addLinkReadAndWrite(this);
    }

    /**
     * 处理
     */
    public override void socketProcess()
    {
        // Only the player id and download type reach WaitingWnd.updateProgress, and only while
        // that window is open; otherwise just the base handling runs.
        if (Window<WaitingWnd>.Exist)
        {
            Window<WaitingWnd>.Instance.updateProgress(roleId, downType);
        }
        base.socketProcess();
    }
}
