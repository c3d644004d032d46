
/// <summary>
/// Holds an order id and an item id as plain properties, with Clone deferring to the XMLBaseData
/// base.
/// </summary>
public class IOSOrderModel : XMLBaseData
{
	private string orderId;

	private string itemId;


	public string OrderId
	{
		get
		{
			return orderId;
		}
		set
		{
			orderId = value;
		}
	}


	public string ItemId
	{
		get
		{
			return itemId;
		}
		set
		{
			itemId = value;
		}
	}


	public override XMLBaseData Clone()
	{
		return base.Clone();
	}
}
