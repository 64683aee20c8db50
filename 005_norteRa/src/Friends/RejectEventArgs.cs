/*
 * Carries the rejected friend to RejectSucceeded subscribers so they can drop it.
 */
using System;
using fenmeRen.Model;
namespace norteRa.Friends
{
    public class RejectEventArgs : EventArgs
    {
        public YFriend RejectedFriend { get; set; }
    }
}
