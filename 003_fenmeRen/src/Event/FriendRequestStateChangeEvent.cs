/*
 * Carries news that a friend request was accepted or not and delivers it to registered listeners.
 * The manager keeps a list without duplicates, and notifying calls each listener in the order it
 * was added, passing the same event object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;

namespace fenmeRen.Event
{
    public class FriendRequestStateChangeEvent
    {
        public FriendRequestStateChangeEvent(YFriend friend,bool accepted)
        {
            Friend = friend;
            Accepted = accepted;
        }

        public YFriend Friend { get; set; }
        public Boolean Accepted { get; set; }
    }
    public class FriendRequestStateChangeEventManager
    {
        private List<FriendRequestStateChangeListener> listeners;
        public FriendRequestStateChangeEventManager()
        {
            listeners = new List<FriendRequestStateChangeListener>();
        }
        public void AddFriendRequestStateChangeListener(FriendRequestStateChangeListener listener)
        {
            // Contains uses the listener's equality, so adding the same listener twice leaves one
            // entry and it is notified once.
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }
        public void RemoveFriendRequestStateChangeListener(FriendRequestStateChangeListener listener)
        {
            listeners.Remove(listener);
        }
        public void NotifyFriendRequestStateListeners(FriendRequestStateChangeEvent e)
        {
            if (listeners != null && listeners.Count > 0)
            {
                // A listener that adds or removes listeners while being notified changes the list
                // during the foreach, which makes the enumerator throw.
                foreach (FriendRequestStateChangeListener listener in listeners)
                {
                    listener.FriendRequestStateChanged(e);
                }
            }
        }
    }

}
