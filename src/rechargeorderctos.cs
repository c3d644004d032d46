/*
 * Builds the outgoing order packet with code 1203. The constructor stores the role id, the sid and
 * three order strings and writes them at once in a fixed order. That order is long roleId, one
 * byte sid, then sdkOrderId, transactionId and itemId as UTF strings.
 */
using System;

/**
 * 充值下订单CTOS
 * @version 1.0
 */
public class RechargeOrderCTOS : LinkWriteOnlyPacket
{
    private long roleId;
    private sbyte sid;
    private String sdkOrderId;
    private String transactionId;
    private String itemId;

    public RechargeOrderCTOS(long roleIds, sbyte sids, String sdkOrderIds, String transactionIds, String itemId)
        : base(1203)
    {
        roleId = roleIds;
        sid = sids;
        sdkOrderId = sdkOrderIds;
        transactionId = transactionIds;
        this.itemId = itemId;

        logic();
    }

    /**
     * 逻辑处理
     */
    private void logic()
    {
        try
        {

            writeLong(roleId);
            writeByte(sid);
            writeUTF(sdkOrderId);
            writeUTF(transactionId);
            writeUTF(itemId);
        }
        catch (System.IO.IOException e)
        {
        }
    }

}
