using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry in the start shop. Its icon shows enabled when affordable or already selected.
/// </summary>
public class StartShopItem : MonoBehaviour
{
    // Variables
    public StartShopItemType   Type { get; private set; } // Item type.
    public int                 Cost { get; private set; } // Item cost.

    // References in inspector
    public Image              ItemIcon = null;
    public Image              ItemIconClicked = null;
    public Image              ItemSelected = null;
    public UITextNumber       CostUI = null;

    private bool amISelected = false;

    /*
     * Public methods
     */
    // Initializes a start shop item.
    public void Init(StartShopItemType type)
    {
        Type = type;
        // StartItemCosts must contain every type passed to Init, or the lookup throws.
        Cost = GameInstance.Instance.ControlConstants.StartItemCosts[type];

        CostUI.Set(Cost);

        OnDeselected();
    }

    // Updates the state of the UI.
    public void SetItemState()
    {
        // A selected item stays enabled even if the gold it would spend leaves too little to
        // afford it.
        if (GameInstance.Instance.StartShop.HasEnoughGold(Cost) || amISelected)
        {
            // Activate icon
            string enabledName = StartShopItemTypeImageNameProcedure.GetEnabledItemIconSpriteName(Type);
            Sprite image = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(enabledName);
            ItemIcon.sprite = image;
            ItemIconClicked.sprite = image;
        }
        else
        {
            // Deactivate
            string disableName = StartShopItemTypeImageNameProcedure.GetDisabledItemIconSpriteName(Type);
            Sprite image = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(disableName);
            ItemIcon.sprite = image;
            ItemIconClicked.sprite = image;
        }
    }

    // Sets it as the currently selected item.
    public void OnSelected()
    {
        ItemSelected.gameObject.SetActive(true);
        amISelected = true;
    }

    // Deselects this item.
    public void OnDeselected()
    {
        ItemSelected.gameObject.SetActive(false);
        amISelected = false;
    }

    // Selects a start shop item to buy.
    public void OnClicked()
    {
        // StartShop decides the selection and calls back OnSelected or OnDeselected.
        GameInstance.Instance.StartShop.SelectItem(Type);
    }
}
