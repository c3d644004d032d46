/*
 * Reads a single success flag from the spend-currency reply and passes it to the level-failure
 * window's UseMoney, doing nothing when that window is not open.
 */
using UnityEngine;

/// <summary>
/// 消费钻石返回
/// </summary>
public class ConsumeMoneySTOC : LinkReadAndWritePacket
{
    /// <summary>
    /// 是否成功
    /// </summary>
    private bool isSuccess;

    public ConsumeMoneySTOC(int code, byte[] readData)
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
        if (Window<LevelFailureWnd>.Exist)
        {
            Window<LevelFailureWnd>.Instance.UseMoney(isSuccess);
        }
    }
}
