/*
 * Builds the outgoing packet with code 1523, whose only body is the int regionUUId, written as
 * soon as the packet is constructed.
 */
using System;

/**
 * 下载完成
 */
public class DownloadCompleteCTOS : LinkWriteOnlyPacket
{
    /** 地图id */
    private int regionUUId;

    public DownloadCompleteCTOS(int regionUUId)
        : base(1523)
    {
        this.regionUUId = regionUUId;
        logic();
    }
    private void logic()
    {
        try
        {
            writeInt(regionUUId);
        }
        catch (Exception)
        {
            throw;
        }
    }
}
