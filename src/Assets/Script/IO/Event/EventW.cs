/*
 * Carries an event name plus an optional payload object, which starts as null.
 */
namespace Assets.Script.IO.Event
{
    public class EventW
    {
        public string EventName;
		public object Obj;
        public EventW(string en)
        {
			Obj=null;
            EventName = en;
        }
    }
}
