/*
 * Protobuf table row keyed by DisID, holding float Width, Height, X and Y values.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class DisIdItem : ITableItem
{
	public int DisID;

	public float Width;

	public float Height;

	public float X;

	public float Y;

	public int Key()
	{
		return DisID;
	}
}
