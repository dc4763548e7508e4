/*
 * Guide popup shown when an item is picked up. Show ignores calls while a guide is already up. It
 * loads the item's title and icon sprites and starts the matching animation. It then skips the
 * popup if the player chose earlier not to see this item's guide again; otherwise the popup opens
 * with the checkbox cleared and ball input blocked. Closing saves the do-not-show choice when it
 * is checked and restores input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayingUIItemGetTutorial : MonoBehaviour
{
    public Image TitleDescImage;
    public Image ItemIcon;
    public PlayingUIItemGetTutorialImageAnimControl[] AnimControl;
    public GameObject CheckImage;

    private bool doNotShowChecked = false;
    private ItemType itemType;
    private bool isShowing = false;

    public void Show(ItemType type)
    {
        if (isShowing)
        {
            return;
        }

        itemType = type;
        isShowing = true;

        string spriteName = ItemTypeProcedure.ItemGuideTitleName(type);
        TitleDescImage.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(spriteName);
        TitleDescImage.SetNativeSize();

        ShowDescAnimation();

        string imageName = ItemTypeProcedure.ImageName(type);
        ItemIcon.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(imageName);

        List<ItemType> notShowables = GameInstance.Instance.SaveData.Data.ItemGuideNotShow;
        // The sprites and animation are set before this check, so a suppressed item still updates
        // them. The popup stays hidden, and isShowing is cleared for the next call.
        if (notShowables.Contains(type))
        {
            isShowing = false;
            return;
        }

        base.gameObject.SetActive(true);
        ClearDoNotShow();
        GameInstance.Instance.BallsController.InputControl.DisabledByUI();
    }

    private void ShowDescAnimation()
    {
        // Animation slots start at the item type whose value is 1, so value 1 plays slot 0; every
        // other slot is hidden.
        int itemTypeIndex = ((int)itemType) - 1;

        for (int i = 0; i < AnimControl.Length; ++i)
        {
            if (i == itemTypeIndex)
            {
                AnimControl[i].Show();
            }
            else
            {
                AnimControl[i].Hide();
            }
        }
    }

    private void Hide()
    {
        isShowing = false;
        GameInstance.Instance.BallsController.InputControl.EnabledByUI();

        base.gameObject.SetActive(false);
    }

    public void OnDoNotShowCheckButtonClicked()
    {
        if (doNotShowChecked)
        {
            ClearDoNotShow();
        }
        else
        {
            CheckDoNotShow();
        }
    }

    private void CheckDoNotShow()
    {
        doNotShowChecked = true;
        CheckImage.SetActive(true);
    }

    private void ClearDoNotShow()
    {
        doNotShowChecked = false;
        CheckImage.SetActive(false);
    }

    public void OnCloseButtonClicked()
    {
        if (doNotShowChecked)
        {
            GameInstance.Instance.SaveData.SaveItemGuideNotShow(itemType);
        }

        Hide();
    }
}
