/*
 * Builds the outgoing packet with code 1521, carrying the one byte type, written during
 * construction.
 */
using System;

/**
 * 开启礼包
 */
public class OpenBlessingCTOS : LinkWriteOnlyPacket
{
    private byte type;
    public OpenBlessingCTOS(byte type)
        : base(1521)
    {
        this.type = type;
        logic();
    }
    private void logic()
    {
        try
        {
            writeByte(type);
        }
        catch (Exception)
        {
            throw;
        }
    }
}
