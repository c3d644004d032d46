/*
 * Defines LevelItem rows keyed by Level, each holding the Exp, ExpUp, ItemN and ShouYi integers,
 * and LevelManager, which serves them under the table name Level.
 */
using ProtoBuf;
using System.Linq.Expressions;
using UnityEngine;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class LevelItem : ITableItem
{
    public int Level;
    public int Exp;
    public int ExpUp;
    public int ItemN;
    public int ShouYi;

    public int Key()
    {
        return Level;
    }    
}

public class LevelManager : TableManager<LevelItem, LevelManager>
{
    public LevelManager()
        : base()
    {
    }

    public override string TableName()
    {
        return "Level";
    }
}
