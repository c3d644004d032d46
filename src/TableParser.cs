using System.IO;
using UnityEngine;

/// <summary>
/// Reads an int-keyed table: Resources/Binary/NAME.bytes holds the protobuf serialisation of the
/// row array.
/// </summary>
class TableParser
{
    /// <summary>
    /// The rows of table name, e.g. "ItemBase" reads "Binary/ItemBase".
    /// </summary>
    public static ValueT[] Parse<ValueT>(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>("Binary/" + name);
        if (asset == null)
        {
            // A missing table reads as empty, so lookups find nothing instead of stopping the client.
            Debug.LogError("Table not found: Binary/" + name);
            return new ValueT[0];
        }
        using (MemoryStream stream = new MemoryStream(asset.bytes))
        {
            object obj = ProtoBuf.Serializer.NonGeneric.Deserialize(typeof(ValueT[]), stream);
            return (ValueT[])obj ?? new ValueT[0];
        }
    }
}
