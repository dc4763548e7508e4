using System;
using UnityEngine;

/// <summary>
/// In-app purchase shop with one panel each for coins, heroes and ad removal. Closing, by the
/// button or the escape key, calls the callback given to OpenShop once.
/// </summary>
public class Shop : MonoBehaviour
{
    public GameObject Contents;
    public GameObject CoinPanel;
    public GameObject HeroPanel;
    public GameObject AdPanel;

    private Action onClosedCallback;

    /// <summary>
    /// Runs before SaveData exists, so it only hides the shop.
    /// </summary>
    public void Init()
    {
        onClosedCallback = null;
        HideAll();
    }

    public void OpenShop(ShopType type, Action onClosed)
    {
        onClosedCallback = onClosed;

        Contents.SetActive(true);
        CoinPanel.SetActive(type == ShopType.Coin);
        HeroPanel.SetActive(type == ShopType.Hero);
        AdPanel.SetActive(type == ShopType.Ad);

        // Paired with the deregister and EnableClickBoxes in Close.
        GameInstance.Instance.EscapeKeyControl.RegisterCallback(Close);
        GameInstance.Instance.UIControl.TitleUI.HeroSelection.DisableClickBoxes();
    }

    public void OnClickedCloseButton()
    {
        Close();
    }

    public void Close()
    {
        GameInstance.Instance.EscapeKeyControl.DeregisterCallback(Close);
        GameInstance.Instance.UIControl.TitleUI.HeroSelection.EnableClickBoxes();

        HideAll();

        // Cleared before the call, so a callback that opens the shop again keeps its own.
        Action callback = onClosedCallback;
        onClosedCallback = null;
        if (callback != null)
        {
            callback();
        }
    }

    public void OnClickedBuy(string productId)
    {
        GameInstance.Instance.IAPControl.BuyProductID(productId);
    }

    private void HideAll()
    {
        Contents.SetActive(false);
        CoinPanel.SetActive(false);
        HeroPanel.SetActive(false);
        AdPanel.SetActive(false);
    }
}
