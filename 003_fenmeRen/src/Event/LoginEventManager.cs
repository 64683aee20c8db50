/*
 * Holds the listeners that want to know about a login and calls each one's Logedin method, in the
 * order added, when notified. LoginEvent carries no data; it only marks that a login happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace fenmeRen.Event
{
    public class LoginEvent
    {
        public LoginEvent()
        {

        }
    }
    public class LoginEventManager
    {
        private List<LoginEventListener> listeners;

        public LoginEventManager()
        {
            listeners = new List<LoginEventListener>();
        }

        public void AddLoginEventListener(LoginEventListener listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        /// <summary>
        /// Removing a listener that was never added does nothing, since List.Remove just returns
        /// false.
        /// </summary>
        public void RemoveLoginEventListener(LoginEventListener listener)
        {
            listeners.Remove(listener);
        }

        public void NotifyLoginEventListeners(LoginEvent e)
        {
            if (listeners != null && listeners.Count > 0)
            {
                foreach (LoginEventListener listener in listeners)
                {
                    listener.Logedin(e);
                }
            }
        }
    }
}
