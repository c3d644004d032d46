/*
 * Builds the request under code 1909 to claim target rewards; its write block is empty, so no
 * fields follow the code.
 */
using UnityEngine;
using System.IO;
/// <summary>
/// 领取达标系统奖励
/// </summary>
public class GiveRewardCTOS : LinkWriteOnlyPacket
{
    public GiveRewardCTOS()
        : base(1909)
    {
        logic();
    }
    private void logic()
    {
        try
        {
        }
        catch (IOException e)
        {
            e.ToString();
        }
    }
}
