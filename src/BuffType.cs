/// <summary>
/// Values run 0 to 4 with no gap; BuffControl saves and loads them by index.
/// </summary>
public enum BuffType
{
    TreasureChestChanceAdded,
    TreasureChestChanceMultiplied,
    GoldEarnedMultiplied,
    ReviveOnce,
    ShutMimicsMouth
}
