/// <summary>
/// Values 0 to 3 index Inventory.ItemList; Invalid marks no item.
/// </summary>
public enum ItemType
{
    Ball,
    BounceBall,
    Shuriken,
    Fireball,
    Invalid
}
