/*
 * Keeps one ListenerW delegate per event name and invokes it when an EventW with that name is
 * dispatched.
 */
using System.Collections.Generic;


namespace Assets.Script.IO.Event
{
    public class EventDispatch
    {
        protected Dictionary<string, ListenerW> dicEvents = new Dictionary<string, ListenerW>();
        public EventDispatch()
        {

        }
        public void addEventListener(string eventType,ListenerW func)
        {
            // Assignment overwrites rather than combines, so adding a second listener under a name
            // drops the first.
            dicEvents[eventType] = func;
        }
        public void removeEventListener(string eventType, ListenerW func) 
        {
            if (dicEvents.ContainsKey(eventType))
            {
                dicEvents[eventType] -= func;
                // Removing the last listener leaves the entry null, so the key is deleted.
                if (dicEvents[eventType] == null)
                    dicEvents.Remove(eventType);
 
            }
            else
            { 

            }
        }
        public void dispatchEvent(EventW ev)    
        {
            if (dicEvents.ContainsKey(ev.EventName) && dicEvents[ev.EventName] != null)
            {
                dicEvents[ev.EventName](ev);
            }
        }
    }
}
