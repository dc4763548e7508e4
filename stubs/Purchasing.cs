// Stand-in for the billing service (UnityEngine.Purchasing, the in-app purchase package), only what
// the game's IAPControl calls. Every purchase answers unpaid (OnPurchaseFailed); only a test's own
// call to StandInStore.AnswerPaidForTest makes it answer paid, and a restore gives back only the
// non-consumables paid for that way. No store is reached.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable
    }

    /// <summary>
    /// This enum is empty in this stub, unlike Unity IAP, which names reasons such as
    /// PurchasingUnavailable and NoProductsAvailable; initialization here never fails.
    /// </summary>
    public enum InitializationFailureReason
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products);
            // OnInitialized runs at once inside Initialize in this stub, unlike Unity IAP, which
            // reports initialization later, after it reaches the store.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store: answers unpaid unless a test called AnswerPaidForTest.
    /// </summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static bool answerPaid;
        private static readonly HashSet<string> paidNonConsumables = new HashSet<string>();
        private readonly IStoreListener listener;
        private readonly List<Product> products;

        internal StandInStore(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = products;
        }

        /// <summary>
        /// For a test's own use only: purchases from now on answer paid.
        /// </summary>
        public static void AnswerPaidForTest()
        {
            answerPaid = true;
        }

        internal static void Reset()
        {
            answerPaid = false;
            paidNonConsumables.Clear();
        }

        public void InitiatePurchase(string productId)
        {
            var product = products.Find(p => p.definition.id == productId);
            if (product == null)
            {
                listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId } }, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!answerPaid)
            {
                Console.WriteLine("[store] " + productId + ": unpaid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            if (product.definition.type == ProductType.NonConsumable)
            {
                paidNonConsumables.Add(productId);
            }
            Console.WriteLine("[store] " + productId + ": paid");
            // ProcessPurchase runs inside InitiatePurchase and its result is ignored in this stub,
            // unlike Unity IAP, which calls back later and keeps a purchase pending when
            // ProcessPurchase returns Pending.
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (var product in products)
            {
                if (paidNonConsumables.Contains(product.definition.id))
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
            }
            callback(true);
        }
    }
}
