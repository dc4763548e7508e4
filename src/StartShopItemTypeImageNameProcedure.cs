/// <summary>
/// Maps each start-shop item type to sprite names: an enabled icon, a disabled icon and a
/// description image.
/// </summary>
public static class StartShopItemTypeImageNameProcedure
{
    /// <summary>
    /// Eight types are mapped; any other value falls through to string.Empty.
    /// </summary>
    public static string GetEnabledItemIconSpriteName(StartShopItemType type)
    {
        switch (type)
        {
            case StartShopItemType.TreasureChest10:
                return "ui_shop_trasure10_on";
            case StartShopItemType.TreasureChest20:
                return "ui_shop_trasure20_on";
            case StartShopItemType.GoldX2:
                return "ui_shop_coin_on";
            case StartShopItemType.BounceBall10:
                return "ui_shop_ball01_on";
            case StartShopItemType.LaserBall10:
                return "ui_shop_ball03_on";
            case StartShopItemType.MultiBall10:
                return "ui_shop_ball02_on";
            case StartShopItemType.ReviceOnce:
                return "ui_shop_revival_on";
            case StartShopItemType.ShutMimicMouth:
                return "ui_shop_mimic_on";
        }

        // Callers receive an empty name for an unmapped type rather than an exception.
        return string.Empty;
    }

    /// <summary>
    /// Same eight cases as the enabled lookup, returning the disabled-icon names.
    /// </summary>
    public static string GetDisabledItemIconSpriteName(StartShopItemType type)
    {
        switch (type)
        {
            case StartShopItemType.TreasureChest10:
                return "ui_shop_trasure10_off";
            case StartShopItemType.TreasureChest20:
                return "ui_shop_trasure20_off";
            case StartShopItemType.GoldX2:
                return "ui_shop_coin_off";
            case StartShopItemType.BounceBall10:
                return "ui_shop_ball01_off";
            case StartShopItemType.LaserBall10:
                return "ui_shop_ball03_off";
            case StartShopItemType.MultiBall10:
                return "ui_shop_ball02_off";
            case StartShopItemType.ReviceOnce:
                return "ui_shop_revival_off";
            case StartShopItemType.ShutMimicMouth:
                return "ui_shop_mimic_off";
        }

        return string.Empty;
    }

    /// <summary>
    /// StartShopUI.SetItemDescription passes this name straight to the sprite resource lookup.
    /// </summary>
    public static string GetDescriptionSpriteName(StartShopItemType type)
    {
        switch (type)
        {
            case StartShopItemType.TreasureChest10:
                return "ui_shop_explain_treasure10";
            case StartShopItemType.TreasureChest20:
                return "ui_shop_explain_treasure20";
            case StartShopItemType.GoldX2:
                return "ui_shop_explain_coin";
            case StartShopItemType.BounceBall10:
                return "ui_shop_explain_ball01";
            case StartShopItemType.LaserBall10:
                return "ui_shop_explain_ball03";
            case StartShopItemType.MultiBall10:
                return "ui_shop_explain_ball02";
            case StartShopItemType.ReviceOnce:
                return "ui_shop_explain_revival";
            case StartShopItemType.ShutMimicMouth:
                return "ui_shop_explain_mimic";
        }

        return string.Empty;
    }
}
