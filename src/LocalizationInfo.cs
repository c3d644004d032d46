/*
 * One localization row, keyed by its ID string, with protobuf-net serializing all of its fields
 * implicitly.
 */
using ProtoBuf;
using UnityEngine;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class LocalizationInfo :ITableItem
{
    public string ID;
    public string Chineses;
    public string English;
	 
    public LocalizationInfo()
    {
    }

    public string key()
    {

        return ID.ToString();
    }

    /// <summary>
    /// Returns 0 for every row.
    /// </summary>
    public int Key()
    {
        return 0;
    }
}
