/*
 * Runs the shop shown before a run starts: the player toggles items against a local gold budget,
 * and the start button turns the selection into buffs, saves it, charges the coins spent and loads
 * the stage. The budget starts from the current coin count and is reconciled with CoinControl only
 * when the run starts. While open, the shop blocks the hero selection click boxes and maps the
 * Escape key to Hide, so every Show must be paired with one Hide to keep HeroSelection's disable
 * counter balanced.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartShopUI : MonoBehaviour
{
    private List<StartShopItem> selectedItems = new List<StartShopItem>();

    public GameObject Contents;
    public UITextNumber GoldRepository;
    public List<StartShopItem> Items;
    public Image BuffDescription;
    public Image NotEnoughGoldMsg;
    public Image ItemDescription;
    
    /// <summary>
    /// Coins still available in this shop session; CoinControl is not charged until
    /// OnClickedStartButton.
    /// </summary>
    private int ownGold = 0;

    public void Show()
    {
        Init();
        GameInstance.Instance.EscapeKeyControl.RegisterCallback(Hide);
        GameInstance.Instance.UIControl.TitleUI.HeroSelection.DisableClickBoxes();
        Contents.SetActive(true);
    }

    public void Hide()
    {
        GameInstance.Instance.EscapeKeyControl.DeregisterCallback(Hide);
        GameInstance.Instance.UIControl.TitleUI.HeroSelection.EnableClickBoxes();
        Contents.SetActive(false);
    }

    private void Init()
    {
        HideNotEnoughGoldMsg();
        HideItemDescription();
        ShowBuffDescription();
        selectedItems.Clear();
        InitItems();
        // Reset before adding the current coins, so reopening the shop starts from the real
        // balance with no earlier selection.
        ownGold = 0;
        AddGold(GameInstance.Instance.CoinControl.Coin);
    }

    public void SelectItem(StartShopItemType type)
    {
        StartShopItem selectedItem = Items.Find(x => x.Type == type);
        SetItemDescription(type);
        HideBuffDescription();

        // Choosing an already selected item deselects it and refunds its cost.
        if (selectedItems.Contains(selectedItem))
        {
            selectedItem.OnDeselected();
            AddGold(selectedItem.Cost);
            selectedItems.Remove(selectedItem);
            HideNotEnoughGoldMsg();
        }
        else if (HasEnoughGold(selectedItem.Cost))
        {
            // An affordable item is selected and its cost deducted from the budget.
            selectedItem.OnSelected();
            AddGold(-selectedItem.Cost);
            selectedItems.Add(selectedItem);
            HideNotEnoughGoldMsg();
        }
        else
        {
            // When the budget is short, the coin shop opens and hides the message again through
            // its callback.
            ShowNotEnoughGoldMsg();
            GameInstance.Instance.Shop.OpenShop(ShopType.Coin, HideNotEnoughGoldMsg);
        }
    }

    private void SetItemDescription(StartShopItemType type)
    {
        string imageName = StartShopItemTypeImageNameProcedure.GetDescriptionSpriteName(type);
        ItemDescription.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(imageName);
        ItemDescription.SetNativeSize();
        ItemDescription.gameObject.SetActive(true);
    }

    private void HideItemDescription()
    {
        ItemDescription.gameObject.SetActive(false);
    }

    private void ShowBuffDescription()
    {
        BuffDescription.gameObject.SetActive(true);
    }

    private void HideBuffDescription()
    {
        BuffDescription.gameObject.SetActive(false);
    }

    private void ShowNotEnoughGoldMsg()
    {
        NotEnoughGoldMsg.gameObject.SetActive(true);
    }

    private void HideNotEnoughGoldMsg()
    {
        NotEnoughGoldMsg.gameObject.SetActive(false);
    }

    public void OnClickedStartButton()
    {
        // Buffs are reset before the selected items are added, so buffs from an earlier run do not
        // carry over.
        GameInstance.Instance.BuffControl.Init();
        AddBuffs();
        GameInstance.Instance.SaveData.SaveStartShopItems(selectedItems.Select(x => x.Type).ToList());
        GameInstance.Instance.HeroControl.SelectedHero.AddHeroBuff();
        Hide();
        // Coin minus ownGold is the total spent this session: 500 coins with items costing 120 and
        // 80 leaves ownGold at 300, so 200 is charged.
        GameInstance.Instance.CoinControl.UseCoin(GameInstance.Instance.CoinControl.Coin - ownGold);
        GameInstance.Instance.UIControl.ShowPlayingUI();
        GameInstance.Instance.SaveData.ClearContinueCount();
        GameInstance.Instance.StageManager.LoadNewStage(GameInstance.Instance.SaveData.Data.SavedBlocks);
    }

    private void AddBuffs()
    {
        for (int i = 0; i < selectedItems.Count; i++)
        {
            var item = selectedItems[i];
            GameInstance.Instance.BuffControl.Add(item.Type);
        }
    }

    public bool HasEnoughGold(int cost)
    {
        return ownGold >= cost;
    }

    private void AddGold(int gold)
    {
        ownGold += gold;
        GoldRepository.Set(ownGold);
        // Every gold change refreshes the display and calls SetItemState on each item.
        SetItemStates();
    }

    public void OnGoldBought(int value)
    {
        AddGold(value);
    }

    private void InitItems()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            // The item's list position becomes its type, so Items must be ordered like
            // StartShopItemType.
            Items[i].Init((StartShopItemType)i);
        }
    }

    private void SetItemStates()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].SetItemState();
        }
    }
}
