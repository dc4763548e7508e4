/*
 * Shows icons for the start-shop buffs active in this run. BuffItemList, BuffItemBoughtFlags and
 * the BuffIcons array are parallel: an item's position in the list is both its flag index and its
 * icon index. SetBuffs replaces the flags from the bought items and saves them. ClearBuff drops
 * one buff and removes it from the save data. Both then redraw the icons as a centered row.
 */
using System.Collections.Generic;
using UnityEngine;

public class PauseUIBuffControl : MonoBehaviour
{
    public float IconWidth = 140.0f;
    public RectTransform[] BuffIcons;

    private int buffCount;

    /// <summary>
    /// Only these five item types get a buff icon. Other start-shop items passed to SetBuffs get no
    /// icon here but are still saved.
    /// </summary>
    private List<StartShopItemType> BuffItemList = new List<StartShopItemType>()
    {
        StartShopItemType.ReviceOnce,
        StartShopItemType.GoldX2,
        StartShopItemType.TreasureChest10,
        StartShopItemType.TreasureChest20,
        StartShopItemType.ShutMimicMouth
    };

    private List<bool> BuffItemBoughtFlags = new List<bool>()
    {
        false, // StartShopItemType.ReviceOnce
        false, // StartShopItemType.GoldX2
        false, // StartShopItemType.TreasureChest10
        false, // StartShopItemType.TreasureChest20
        false, // StartShopItemType.ShutMimicMouth
    };

    public void SetBuffs(List<StartShopItemType> startShopItems)
    {
        ClearBuffs();

        for (int i = 0; i < startShopItems.Count; i++)
        {
            StartShopItemType item = startShopItems[i];
            if (BuffItemList.Contains(item))
            {
                BuffItemBoughtFlags[BuffItemList.IndexOf(item)] = true;
                ++buffCount;
            }
        }

        TurnOnImages();

        // 구매 정보를 저장한다.
        GameInstance.Instance.SaveData.SaveStartShopItems(startShopItems);
    }

    public void ClearBuff(StartShopItemType buff)
    {
        if (BuffItemList.Contains(buff))
        {
            BuffItemBoughtFlags[BuffItemList.IndexOf(buff)] = false;
            --buffCount;
        }

        TurnOnImages();

        // 구매 정보를 저장한다.
        GameInstance.Instance.SaveData.RemoveStartShopItem(buff);
    }

    private void ClearBuffs()
    {
        buffCount = 0;
        for (int i = 0; i < BuffItemBoughtFlags.Count; i++)
        {
            BuffItemBoughtFlags[i] = false;
        }
    }

    // 현재 있는 아이템을 표시하려면 먼저 전부 끈다.
    private void TurnOffAllImages()
    {
        // Needs BuffIcons to have at least as many entries as the flag list.
        for (int i = 0; i < BuffItemBoughtFlags.Count; i++)
        {
            BuffIcons[i].gameObject.SetActive(false);
        }
    }

    private void TurnOnImages()
    {
        TurnOffAllImages();

        // The row is centered on zero: with three buffs and a width of 140, the icons land at
        // -140, 0 and 140 in list order.
        float x = -1 * (buffCount - 1) * IconWidth / 2;
        for (int i = 0; i < BuffItemList.Count; i++)
        {
            if (BuffItemBoughtFlags[i])
            {
                RectTransform iconRect = BuffIcons[i];
                iconRect.gameObject.SetActive(true);

                Vector3 pos = iconRect.localPosition;
                pos.x = x;
                iconRect.localPosition = pos;

                x += IconWidth;
            }
        }
    }
}
