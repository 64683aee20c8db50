/*
 * Carries the friend that a delete removed to the delete event's subscribers.
 */
using System;
using Xamarin.Forms;

using fenmeRen.Model;

namespace norteRa.Friends
{
	public class DeleteEventArgs : EventArgs
    {
		public DeleteEventArgs()
        {
        }

		public YFriend FriendDeleted { get;set; }
	}
}
