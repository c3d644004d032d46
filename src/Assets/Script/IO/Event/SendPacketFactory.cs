/*
 * Turns a packet code into a named event dispatched through the shared EventManager.Ins. Code 1007
 * is also the code DeleteFriendCTOS uses.
 */
using Assets.Script.IO.Event;

namespace Assets.Script.IO.Event
{
    public class SendPacketFactory
    {
		public SendPacketFactory()
        {
            
        }		
       /// <summary>
       /// 这里的值是要跟发包的大小返回一致
       /// </summary>
       /// <param name="type"></param>
		public static void sendPacketFactory(int type)
		{
			// Codes other than these three raise no event.
			switch(type)
			{
				case 1007:
				EventManager.Ins.dispatchEvent(new EventW(EventManager.DeletFriedEvent));
					break;
				
				case 703:
				EventManager.Ins.dispatchEvent(new EventW(EventManager.DeletFssssriedEvent));
					break;
				
				case 1305:
				EventManager.Ins.dispatchEvent(new EventW(EventManager.DeletRecordEvent));
					break;
			}
		}
    }
}
