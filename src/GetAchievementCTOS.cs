/*
 * Builds the request under code 1905 for achievement data; the write block is empty, so no fields
 * follow the code.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 查看成就系统
/// </summary>
public class GetAchievementCTOS : LinkWriteOnlyPacket
{
    public GetAchievementCTOS()
        : base(1905)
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
