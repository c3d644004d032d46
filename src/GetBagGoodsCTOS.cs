/*
 * Builds the bag-contents request under code 201; its write block is empty, so it carries no
 * fields.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 查看背包里物品
/// </summary>
public class GetBagGoodsCTOS : LinkWriteOnlyPacket
{
    public GetBagGoodsCTOS()
        : base(201)
    {
        toDo();
    }
    public void toDo()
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
