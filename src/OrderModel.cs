/// <summary>
/// Holds an order id, a token and an item id as plain get/set properties; Clone simply returns the
/// XMLBaseData base clone.
/// </summary>
public class OrderModel : XMLBaseData
{

	private string orderId;

	private string token;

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


	public string Token
	{
		get
		{
			return token;
		}
		set
		{
			token = value;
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
