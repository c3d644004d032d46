/*
 * Builds the request under code 205 to spend currency: the constructor stores the money type and
 * amount and writes them immediately as a byte followed by an int.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 消费钻石
/// </summary>
public class ConsumeMoneyCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// 货币类型
    /// </summary>
    private sbyte moneyType;
    /// <summary>
    /// 金额
    /// </summary>
    private int money;
    public ConsumeMoneyCTOS(sbyte moneyTypes, int moneys)
        : base(205)
    {
        moneyType = moneyTypes;
        money = moneys;
        logic();
    }
    private void logic()
    {
        try
        {
            writeByte(moneyType);
            writeInt(money);
        }
        catch (IOException e)
        {
            e.ToString();
        }
    }
}
