[System.Serializable]
public class FlippyKnifeSyncData
{
    public bool isCrossPromoTaskCompleted;
    public bool isFlippyKnifePlayed = false;

    public FlippyKnifeSyncData(PlayerDataU7 playerDataU7)
    {
        isCrossPromoTaskCompleted = playerDataU7.isTacticoolReceived;
        // Always true because constructing this record means this game has been played; only the
        // promo flag is copied from the player data.
        isFlippyKnifePlayed = true;
    }
}
