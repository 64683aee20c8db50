/*
 * Callback for objects told of a friend request state change event.
 */
namespace fenmeRen.Event
{
    public interface FriendRequestStateChangeListener
    {
        void FriendRequestStateChanged(FriendRequestStateChangeEvent e);
    }
}
