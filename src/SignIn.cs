/*
 * Defines Sign rows keyed by ID and SignInManager, whose getSignInfo reduces a row to a reward
 * type and an amount. An item string takes priority, then Gold, Gem and Leaves, checked in that
 * order.
 */
using System;
using ProtoBuf;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Sign : ITableItem {
    public int ID;
    public int getType;
    public string item;
    public int Gold;
    public int Gem;
    public int Leaves;
    public int Exp;
    public int Key()
    {
        return ID;
    }
}

public class SignInManager : TableManager<Sign, SignInManager>
{
	public SignInManager()
        : base()
    { }

    public override string TableName()
    {
        return "SignIn";
    }
    /// <summary>
    /// 返回今日签到 类型
    /// (1 念力 2 幻钻 3 时光之叶)
    /// 数量
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int[] getSignInfo(int id)
    {
        int[] signInfo = new int[2];
        // Reads the row through the singleton instance rather than through this.
        Sign signItem = Singleton<SignInManager>.Instance.GetItem(id);
        // The literal text "null" marks a row that has no item entry.
        if (signItem.item != "null")
        {
            // Expects at least two integers separated by #, so "5#20" gives [5, 20]; fewer parts
            // or non-numeric text throws.
            string[] items = signItem.item.Split('#');
            signInfo[0] = int.Parse(items[0]);
            signInfo[1] = int.Parse(items[1]);
        }
        else if (signItem.Gold > 0)
        {
            signInfo[0] = 1;
            // Only a positive amount counts, so a row with Gold 0 and Gem 50 falls through and
            // gives [2, 50].
            signInfo[1] = signItem.Gold;
        }
        else if (signItem.Gem > 0)
        {
            signInfo[0] = 2;
            signInfo[1] = signItem.Gem;
        }
        else if (signItem.Leaves > 0)
        {
            signInfo[0] = 3;
            signInfo[1] = signItem.Leaves;
        }
        else
        {
            // A row with no item and no positive currency yields null, so callers must check for
            // it.
            signInfo = null;
        }
        return signInfo;
    }
}
