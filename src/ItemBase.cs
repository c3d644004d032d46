/*
 * Defines ItemBase rows, whose numeric fields are mostly SmartInt and which are keyed by Id, and
 * ItemBaseManager, which serves them under the table name ItemBase.
 */
using ProtoBuf;
using System;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class ItemBase : ITableItem
{
        public SmartInt Id;
        public SmartInt Type;
    /// <summary>
    /// Mu is a plain int, unlike the SmartInt numeric fields around it.
    /// </summary>
    public int  Mu;
        public string Name;
        public string Desc;
        public SmartInt Gold;
        public SmartInt Diamonds;
        public SmartInt Leaf;
        public SmartInt Level;
        public string Icon;
        public SmartInt Cd;
        public SmartInt Gcd;
        public string PresetUrl;

        public int Key()
        {
            // Relies on SmartInt converting implicitly to int to produce the key.
            return Id;
        }
}

public class ItemBaseManager : TableManager<ItemBase, ItemBaseManager>
{
    public ItemBaseManager()
        : base()
    { }

    public override string TableName()
    {
        return "ItemBase";
    }
}
