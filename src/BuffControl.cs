/*
 * Holds the run's buff values in a dictionary keyed by BuffType and writes them to save data after
 * every change. Init resets each entry to its base value, and the Add overloads apply start-shop
 * purchases and hero choices, some of which grant inventory items instead of buffs. Load rebuilds
 * the dictionary from the saved list. Flags such as ReviveOnce use 0 for off and 1 for on.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffControl
{
    /// <summary>
    /// Keys are BuffType values cast from 0 up to the enum's name count. The enum must therefore be
    /// numbered consecutively from zero, or some members get no entry and GetValue throws for them.
    /// </summary>
    private Dictionary<BuffType, float> buffs = new Dictionary<BuffType, float>();

    public BuffControl()
    {
    }

    public void Init()
    {
        buffs.Clear();
        for (int i = 0; i < System.Enum.GetNames(typeof(BuffType)).Length; i++)
        {
            var type = (BuffType)i;
            buffs[type] = GetBaseValue(type);
        }
        Save();
    }

    public void Add(StartShopItemType startItemType)
    {
        switch (startItemType)
        {
            case StartShopItemType.TreasureChest10:
                // Additive buffs stack, so buying TreasureChest10 twice adds 0.2 to the chest
                // chance.
                buffs[BuffType.TreasureChestChanceAdded] += 0.1f;
                break;
            case StartShopItemType.TreasureChest20:
                buffs[BuffType.TreasureChestChanceAdded] += 0.2f;
                break;
            case StartShopItemType.BounceBall10:
                GameInstance.Instance.Inventory.AddItemCount(ItemType.BounceBall, 10);
                break;
            case StartShopItemType.LaserBall10:
                GameInstance.Instance.Inventory.AddItemCount(ItemType.Fireball, 10);
                break;
            case StartShopItemType.MultiBall10:
                GameInstance.Instance.Inventory.AddItemCount(ItemType.Shuriken, 10);
                break;
            case StartShopItemType.GoldX2:
                // Multipliers compound: GoldX2 together with the cat hero gives 1 × 2 × 2 = 4.
                buffs[BuffType.GoldEarnedMultiplied] *= 2;
                break;
            case StartShopItemType.ReviceOnce:
                // The flag is set rather than incremented, so a second purchase still allows only
                // one revive.
                buffs[BuffType.ReviveOnce] = 1;
                break;
            case StartShopItemType.ShutMimicMouth:
                buffs[BuffType.ShutMimicsMouth] = 1;
                break;
        }

        Save();
    }

    public void Add(HeroType heroType)
    {
        switch (heroType)
        {
            case HeroType.HeroWoman:
                buffs[BuffType.TreasureChestChanceMultiplied] *= 2f;
                break;
            case HeroType.HeroCat:
                buffs[BuffType.GoldEarnedMultiplied] *= 2f;
                break;
            case HeroType.HeroViking:
                GameInstance.Instance.Inventory.AddItemCount(ItemType.BounceBall, 2);
                GameInstance.Instance.Inventory.AddItemCount(ItemType.Fireball, 2);
                GameInstance.Instance.Inventory.AddItemCount(ItemType.Shuriken, 2);
                break;
        }

        Save();
    }

    public float GetValue(BuffType type)
    {
        return buffs[type];
    }

    public void ResetValue(BuffType type)
    {
        buffs[type] = GetBaseValue(type);
        Save();
    }

    /// <summary>
    /// Additive and flag buffs start at 0 and multipliers at 1, so an untouched buff leaves the
    /// formulas in BuffProcedure unchanged. Types not listed fall back to 0.
    /// </summary>
    private float GetBaseValue(BuffType type)
    {
        var value = 0f;
        switch (type)
        {
            case BuffType.TreasureChestChanceAdded:
                value = 0;
                break;
            case BuffType.TreasureChestChanceMultiplied:
                value = 1;
                break;
            case BuffType.GoldEarnedMultiplied:
                value = 1;
                break;
            case BuffType.ReviveOnce:
                value = 0;
                break;
            case BuffType.ShutMimicsMouth:
                value = 0;
                break;
        }
        return value;
    }

    public void Save()
    {
        var values = new List<float>();

        // Values are written in enum index order, and Load relies on that order to map list
        // positions back to types.
        for (int i = 0; i < System.Enum.GetNames(typeof(BuffType)).Length; i++)
        {
            values.Add(buffs[(BuffType)i]);
        }

        GameInstance.Instance.SaveData.SaveBuffs(values);
    }

    public void Load()
    {
        var values = GameInstance.Instance.SaveData.Data.BuffValues;
        buffs.Clear();
        for (int i = 0; i < System.Enum.GetNames(typeof(BuffType)).Length; i++)
        {
            // The saved list needs at least one value per enum name; a shorter list throws when
            // indexed.
            buffs[(BuffType)i] = values[i];
        }
    }
}
