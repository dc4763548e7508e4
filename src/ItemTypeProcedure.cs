/*
 * Maps each ItemType to the sprite names for its normal, pressed, unavailable and guide-title
 * images. Types not listed in a switch fall through to an empty string, and the guide-title map
 * has no entry for Ball.
 */
using UnityEngine;

public static class ItemTypeProcedure
{
    public static string ImageName(ItemType type)
    {
        switch (type)
        {
            case ItemType.Ball:
                return "ui_ball00";
            case ItemType.BounceBall:
                return "ui_ball01";
            case ItemType.Shuriken:
                return "ui_ball02";
            case ItemType.Fireball:
                return "ui_ball03";
        }

        return string.Empty;
    }

    /// <summary>
    /// InventoryItem.SetCount uses this for ButtonImageOn regardless of availability.
    /// </summary>
    public static string ImageTouchOnName(ItemType type)
    {
        switch (type)
        {
            case ItemType.Ball:
                return "ui_ball00_on";
            case ItemType.BounceBall:
                return "ui_ball01_on";
            case ItemType.Shuriken:
                return "ui_ball02_on";
            case ItemType.Fireball:
                return "ui_ball03_on";
        }

        return string.Empty;
    }

    /// <summary>
    /// Ball has no off variant and returns its normal name, which matches InventoryItem treating
    /// Ball as always available.
    /// </summary>
    public static string ImageUnavailableName(ItemType type)
    {
        switch (type)
        {
            case ItemType.Ball:
                return "ui_ball00";
            case ItemType.BounceBall:
                return "ui_ball01_off";
            case ItemType.Shuriken:
                return "ui_ball02_off";
            case ItemType.Fireball:
                return "ui_ball03_off";
        }

        return string.Empty;
    }

    public static string ItemGuideTitleName(ItemType type)
    {
        switch (type)
        {
            case ItemType.BounceBall:
                return "ui_get_ball01";
            case ItemType.Shuriken:
                return "ui_get_ball02";
            case ItemType.Fireball:
                return "ui_get_ball03";
        }

        return string.Empty;
    }
}
