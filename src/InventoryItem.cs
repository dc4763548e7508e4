/*
 * Drives one inventory button. It shows a count or, for Ball, an infinite marker. It picks the
 * available or unavailable sprite from the count. On click, it asks SelectedItemControl to select
 * its type, but only when the item is available and the inventory is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour
{
    public GameObject SelectedSprite;
    public Image ButtonImage;
    public Image ButtonImageOn;
    public UITextNumber ItemCount;
    public GameObject InfiniteCount;
    
    private ItemType type;
    private bool available;

    public void Init(ItemType type)
    {
        this.type = type;
        // Every slot starts deselected; Inventory.OnItemSelected sets the highlight afterwards.
        OnDeselected();

        if (type == ItemType.Ball)
        {
            ItemCount.gameObject.SetActive(false);
            InfiniteCount.SetActive(true);
        }
        else
        {
            InfiniteCount.SetActive(false);
            ItemCount.gameObject.SetActive(true);
        }
    }

    public void SetCount(int count)
    {
        ItemCount.Set(count);

        string onImgName = ItemTypeProcedure.ImageTouchOnName(type);
        // The pressed sprite is set the same way whether or not the item is available.
        ButtonImageOn.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(onImgName);

        // Ball is available at any count, so its button keeps the normal sprite. Other types need
        // a count above zero; for example, a count of 0 for Shuriken loads its off sprite and
        // blocks clicks.
        if (count > 0 || type == ItemType.Ball)
        {
            string imgName = ItemTypeProcedure.ImageName(type);
            ButtonImage.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(imgName);
            available = true;
        }
        else
        {
            string imgName = ItemTypeProcedure.ImageUnavailableName(type);
            ButtonImage.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(imgName);
            available = false;
        }
    }

    public void OnClicked()
    {
        if (available && GameInstance.Instance.Inventory.IsEnabled)
        {
            GameInstance.Instance.SelectedItemControl.SelectItemType(type);
        }
    }

    public void OnSelected()
    {
        SelectedSprite.SetActive(true);
    }

    public void OnDeselected()
    {
        SelectedSprite.SetActive(false);
    }
}
