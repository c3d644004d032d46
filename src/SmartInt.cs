using ProtoBuf;

/// <summary>
/// An int column of a table row. It converts to and from int both ways and is read from the table
/// files as a message with the value in field 1.
/// </summary>
[ProtoContract]
public struct SmartInt
{
    [ProtoMember(1)]
    private int mValue;

    public SmartInt(int value)
    {
        mValue = value;
    }

    public static implicit operator int(SmartInt value)
    {
        return value.mValue;
    }

    public static implicit operator SmartInt(int value)
    {
        return new SmartInt(value);
    }

    public override string ToString()
    {
        return mValue.ToString();
    }
}
