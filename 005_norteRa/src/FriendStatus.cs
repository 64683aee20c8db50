namespace norteRa
{
    /// <summary>
    /// YFriend.Status values the app sends: a new outgoing friend request is sent with 1, as the
    /// friend pages do.
    /// </summary>
    public enum FriendStatus
    {
        ADD = 1
    }
}
