[System.Serializable]
public class FlippyFriendsSyncData
{
    /// <summary>
    /// Stays false until something sets it, so an absent record reads as not played.
    /// </summary>
    public bool isFlippyFriendsPlayed = false;
}
