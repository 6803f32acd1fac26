/// <summary>
/// Flags of what was unlocked since the player last looked; the stats screen marks the newest
/// outfit while outfitUnlocked is set.
/// </summary>
public static class HoboDialogController
{
    public static bool outfitUnlocked;
    public static bool passiveUnlocked;
    public static bool toolUnlocked;
}
