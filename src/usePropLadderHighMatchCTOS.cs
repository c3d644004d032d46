/// <summary>
/// Builds request 1505 to use an item in a ladder match; the constructor writes room id (int),
/// match id (long), then item id, item count and region id (ints) after the code and key header, in
/// that order.
/// </summary>
public class UsePropLadderHighMatchCTOS : LinkWriteOnlyPacket  
{
	private int roomId;//比赛房间id
	private long matchId;//使用道具的roleid   
	private int itemId;//道具Id
	private int itemNum;//道具数量
    private int regionUUId;//天梯赛的参加Id

	public UsePropLadderHighMatchCTOS (int roomIds, long matchIds, int itemIds, int itemNums, int regionUUIds)
		: base (1505)
	{
        roomId = roomIds;
        matchId = matchIds;
        itemId = itemIds;
        itemNum = itemNums;
        regionUUId = regionUUIds;
		logic ();
	}

	private void logic(){
		try {
            writeInt(roomId);
            writeLong(matchId);
            writeInt(itemId);
            writeInt(itemNum);
            writeInt(regionUUId);
		} catch (System.IO.IOException e) {
		}
	}

}
