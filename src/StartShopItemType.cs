/// <summary>
/// The order must match StartShopUI.Items, which casts each list index to this type.
/// </summary>
public enum StartShopItemType
{
    TreasureChest10,
    TreasureChest20,
    GoldX2,
    BounceBall10,
    LaserBall10,
    MultiBall10,
    ReviceOnce,
    ShutMimicMouth
}
