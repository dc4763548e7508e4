/*
 * Registers three consumable coin packs and four non-consumable unlocks with Unity IAP when the
 * component starts, then acts as the store's listener. Purchases started by BuyProductID and those
 * restored through the Apple extension both arrive in ProcessPurchase. It maps each product id to
 * one grant: coins, a hero unlock through HeroControl, or saving ad removal and hiding the top
 * banner. The controller and extension provider are stored only once initialization succeeds, and
 * until then buying and restoring just log and return. ProcessPurchase returns Complete for every
 * product, including unknown ids and refused coin packs.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Starts the store with the game's products and grants each paid purchase: coin packs, heroes
/// and ad removal.
/// </summary>
public class IAPControl : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Each id is used twice, once to register the product in Start and once as a case in
    /// ProcessPurchase, so adding a product means adding it in both places.
    /// </summary>
    public const string ProductCoin1000 = "coin_1000";
    public const string ProductCoin5000 = "coin_5000";
    public const string ProductCoin20000 = "coin_20000";
    public const string ProductHeroWoman = "hero_woman";
    public const string ProductHeroCat = "hero_cat";
    public const string ProductHeroViking = "hero_viking";
    public const string ProductRemoveAds = "remove_ads";

    private IStoreController storeController;
    private IExtensionProvider extensions;

    /// <summary>
    /// Both fields are set together in OnInitialized, so this stays false before initialization
    /// finishes and after OnInitializeFailed.
    /// </summary>
    private bool IsInitialized
    {
        get
        {
            return storeController != null && extensions != null;
        }
    }

    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(ProductCoin1000, ProductType.Consumable);
        builder.AddProduct(ProductCoin5000, ProductType.Consumable);
        builder.AddProduct(ProductCoin20000, ProductType.Consumable);
        builder.AddProduct(ProductHeroWoman, ProductType.NonConsumable);
        builder.AddProduct(ProductHeroCat, ProductType.NonConsumable);
        builder.AddProduct(ProductHeroViking, ProductType.NonConsumable);
        builder.AddProduct(ProductRemoveAds, ProductType.NonConsumable);
        // Initialization runs asynchronously, and the outcome arrives later in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        if (!IsInitialized)
        {
            Debug.Log("BuyProductID FAIL. Not initialized: " + productId);
            return;
        }

        storeController.InitiatePurchase(productId);
    }

    /// <summary>
    /// Restored purchases come back through ProcessPurchase.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // The callback only logs whether the restore ran; each restored product is granted again
        // through ProcessPurchase.
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            Debug.Log("RestorePurchases result: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        this.extensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed: " + error);
    }

    /// <summary>
    /// A coin pack that would pass MaxCoin is refused; ad removal is granted only once.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;
        switch (productId)
        {
            case ProductCoin1000:
                TryAddCoin(1000);
                break;
            case ProductCoin5000:
                TryAddCoin(5000);
                break;
            case ProductCoin20000:
                TryAddCoin(20000);
                break;
            case ProductHeroWoman:
                GameInstance.Instance.HeroControl.OnHeroBuy(HeroType.HeroWoman);
                break;
            case ProductHeroCat:
                GameInstance.Instance.HeroControl.OnHeroBuy(HeroType.HeroCat);
                break;
            case ProductHeroViking:
                GameInstance.Instance.HeroControl.OnHeroBuy(HeroType.HeroViking);
                break;
            case ProductRemoveAds:
                RemoveAds();
                break;
            default:
                Debug.Log("ProcessPurchase: unknown product " + productId);
                break;
        }

        // Complete tells the store that the transaction is finished. It is returned even when
        // TryAddCoin refused the coins or the id matched no case.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + reason);
    }

    private void TryAddCoin(int amount)
    {
        // The pack is granted whole or not at all; nothing here adds part of the amount.
        if (GameInstance.Instance.CoinControl.CanAdd(amount))
        {
            GameInstance.Instance.CoinControl.AddCoin(amount);
        }
        else
        {
            Debug.Log("ProcessPurchase: coins refused over MaxCoin: " + amount);
        }
    }

    /// <summary>
    /// Granted once: when ads were already removed there is no banner to hide.
    /// </summary>
    private void RemoveAds()
    {
        if (GameInstance.Instance.SaveData.Data.AdRemoved)
        {
            return;
        }

        GameInstance.Instance.SaveData.SaveAdRemoved();
        GameInstance.Instance.PlayingBannerTopControl.Hide();
    }
}
