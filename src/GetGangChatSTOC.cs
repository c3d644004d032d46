/*
 * Reads an int count, then parses that many Chat_Struct records into chatList_List in arrival
 * order before calling logic.
 */
using System.Collections.Generic;

	public class GetGangChatSTOC : LinkReadAndWritePacket
	{
		private int chatListSize;

		private List<Chat_Struct> chatList_List = new List<Chat_Struct>();
		
		public GetGangChatSTOC(int code, byte[] readData):base(code, readData)
		{
		}

		public override void process()
		{
			// A count of zero or less leaves the list empty.
			chatListSize = readInt();
			for(int i=0; i<chatListSize; i++)
			{
				var _res = new Chat_Struct();
				_res.toRead(this);
				chatList_List.Add(_res);
			}
			logic ();
		}
		
		private void logic()
		{
			
		}
	}
