// Stand-ins for the services behind the game: the ad service (UnityEngine.Advertisements), the store
// (UnityEngine.Purchasing) and the leaderboard (Social). None of them is here; each answers as the game expects,
// and the store answers unpaid: only a test's own call (UnityPurchasing.PayNextPurchase) makes a purchase pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;

        static Advertisement()
        {
            Engine.ResetHook += () => initialized = false;
        }

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        /// <summary>
        /// True as soon as Initialize has run, where the real service is ready only once an ad has
        /// loaded.
        /// </summary>
        public static bool IsReady()
        {
            return initialized;
        }

        /// <summary>
        /// Only prints a marker and returns, while the real Show plays an ad.
        /// </summary>
        public static void Show()
        {
            Engine.Out.WriteLine("[ad]");
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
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
        public string storeSpecificId { get { return id; } }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Always true, where the real store reports whether the product can be bought.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    /// <summary>The store: it sells the builder's products, and declines every payment but one a test allows.</summary>
    public static class UnityPurchasing
    {
        private static bool payNext;

        static UnityPurchasing()
        {
            Engine.ResetHook += () => payNext = false;
        }

        internal static void PayNextPurchase()
        {
            payNext = true;
        }

        /// <summary>
        /// Always reports OnInitialized one frame later and never OnInitializeFailed, unlike the
        /// real store, which can fail to initialize.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, catalogue = builder.products };
            Engine.Later(1, () => listener.OnInitialized(store, store));
        }

        private sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection catalogue;

            public ProductCollection products { get { return catalogue; } }

            public void InitiatePurchase(Product product)
            {
                bool paid = payNext;
                payNext = false;
                Engine.Later(1, () =>
                {
                    if (paid)
                        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    else
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            /// <summary>
            /// Always answers false at once, without restoring anything.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>The leaderboard service: it keeps the best score of each board.</summary>
    public static class Social
    {
        internal static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        static Social()
        {
            Engine.ResetHook += () => boards.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.ContainsKey(board) || boards[board] < score)
                boards[board] = score;
            // The callback is always told the report succeeded, whatever the real platform's
            // service would answer.
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            if (boards.Count == 0)
                Engine.Out.WriteLine("leaderboard: no scores yet");
            foreach (var board in boards)
                Engine.Out.WriteLine("leaderboard " + board.Key + ": " + board.Value);
        }
    }
}
