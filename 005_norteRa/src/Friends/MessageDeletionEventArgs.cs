/*
 * Carries the deleted YMessage from the detail page to its subscribers.
 */
using System;
using Xamarin.Forms;
using fenmeRen.Model;

namespace norteRa.Friends
{
	public class MessageDeletionEventArgs : EventArgs
	{
		public MessageDeletionEventArgs()
		{
		}

		public YMessage MessageDeleted { get; set; }
	}
}
