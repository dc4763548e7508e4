/*
 * Copies item counts from the save data into one InventoryItem slot per ItemType, and records the
 * selected type. IsEnabled is read by InventoryItem to allow or block clicks. AddItemCount and
 * UseItem change the save data first, then read the stored count back into the slot so both agree.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public InventoryItem[] ItemList;

    public bool IsEnabled{get; private set;}

    private ItemType selectedType = ItemType.Invalid;

    public void Init()
    {
        IsEnabled = false;
        for (int i = 0; i < ItemList.Length; i++)
        {
            InventoryItem inven = ItemList[i];
            // Slot order must follow ItemType values: the slot at index i is bound to the type
            // whose value is i.
            ItemType type = (ItemType)i;
            int count = GameInstance.Instance.SaveData.ItemCount(type);

            inven.Init(type);
            inven.SetCount(count);
        }
    }

    public void AddItemCount(ItemType type, int inc)
    {
        GameInstance.Instance.SaveData.AddItemCount(type, inc);
        ItemList[(int)type].SetCount(GameInstance.Instance.SaveData.ItemCount(type));
    }

    public void OnItemSelected(ItemType type)
    {
        for (int i = 0; i < ItemList.Length; i++)
        {
            if (i == (int)type)
            {
                ItemList[i].OnSelected();
            }
            else
            {
                ItemList[i].OnDeselected();
            }
        }

        selectedType = type;
    }

    /// <summary>
    /// Requires an earlier OnItemSelected, because selectedType starts as Invalid.
    /// </summary>
    public void UseItem()
    {
        GameInstance.Instance.SaveData.AddItemCount(selectedType, -1);
        ItemList[(int)selectedType].SetCount(GameInstance.Instance.SaveData.ItemCount(selectedType));
    }

    public void ClearItem()
    {
        // Slot counts are set to 0 directly here instead of being read back from the save data.
        GameInstance.Instance.SaveData.ClearItem();
        for(int i=0; i<ItemList.Length; i++)
        {
            InventoryItem item = ItemList[i];
            item.SetCount(0);
        }
    }

    public void Enable()
    {
        IsEnabled = true;
    }

    public void Disable()
    {
        IsEnabled = false;
    }
}
