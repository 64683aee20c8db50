/*
 * Holds the listeners that want to know about a logout and calls each one's Logedout method, in
 * the order added, when notified. LogoutEvent carries no data and only marks the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace fenmeRen.Event
{
    public class LogoutEventManager
    {
        private List<LogoutEventListener> listeners;

        public LogoutEventManager()
        {
            listeners = new List<LogoutEventListener>();
        }

        public void AddLogoutEventListener(LogoutEventListener listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public void RemoveLogoutEventListener(LogoutEventListener listener)
        {
            listeners.Remove(listener);
        }

        public void NotifyLogoutEventListeners(LogoutEvent e)
        {
            if (listeners != null && listeners.Count > 0)
            {
                // An exception thrown by one listener stops the loop, so later listeners are not
                // told.
                foreach (LogoutEventListener listener in listeners)
                {
                    listener.Logedout(e);
                }
            }
        }
    }

    public class LogoutEvent
    {
        public LogoutEvent()
        {

        }
    }
}
