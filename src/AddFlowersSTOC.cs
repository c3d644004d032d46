using Assets.Script;
using Assets.Script.IO.Event;

/// <summary>
/// Passes the result to the point shop, and on success refreshes the screen picked by
/// MainScript.FlowerType.
/// </summary>
public class AddFlowersSTOC : LinkReadAndWritePacket {

	private bool isFlowers;

	public AddFlowersSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		isFlowers = readBoolean();
		logic();
	}
	
	private void logic ()
	{
		// Only the sticker-pack gift (type 4) is settled by the point shop; the level windows
		// take the flower or its diamond price themselves, so settling theirs here took it twice.
		if (MainScript.FlowerType == 4)
		{
			if(isFlowers)
				GlobalPointShopManager.SendFlowers(true);
			else
				GlobalPointShopManager.SendFlowers(false);
		}

		if(isFlowers)
		{
			// Type 3 and any unlisted type change no window. Types 1 and 2 open or create their
			// window even if it isn't shown.
			switch(MainScript.FlowerType)
			{
			case 1:
				Window<UploadGameRunWnd>.Instance.showdown();
				break;
			case 2:
				Window<LevelSucceedWnd>.Instance.showdown();
				break;
			case 3:
				break;
			case 5:
				if(Window<FlowersWnd>.Exist)
					Window<FlowersWnd>.Instance.RefershFlowers();
				break;
			}



		}
	}
}
