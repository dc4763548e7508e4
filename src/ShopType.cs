/// <summary>
/// The panel Shop.OpenShop shows.
/// </summary>
public enum ShopType
{
    Coin,
    Hero,
    Ad
}
