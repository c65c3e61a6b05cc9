using UnityEngine;
using UnityEngine.Purchasing;

namespace InAppManagerManual
{
    /// <summary>
    /// Buys products through the billing service. Its products are the skus of the store asset and
    /// "remove_ads". Each purchase result, success or not, reaches listeners through the static
    /// itemPurchasedCallBack. One instance is kept across scene loads.
    /// </summary>
    public class InAppManager : Singleton<InAppManager>, IStoreListener
    {
        private const string RemoveAdsSku = "remove_ads";

        /// <summary>
        /// The StoreData asset, whose packSku values are registered as products.
        /// </summary>
        public StoreScriptable storeScriptable;

        private IStoreController storeController;

        public delegate void ItemPurchased(bool isPurchased, string sku);
        /// <summary>
        /// Static, so subscribers persist across scene loads and must remove themselves when done.
        /// </summary>
        public static event ItemPurchased itemPurchasedCallBack;

        void Start()
        {
            // A copy about to be destroyed does not register itself with the billing service.
            if (_instance != this)
            {
                return;
            }
            InitializePurchasing();
        }

        bool IsInitialized()
        {
            return storeController != null;
        }

        /// <summary>
        /// Registers every pack that has a sku, consumable packs as Consumable, and "remove_ads"
        /// once if the asset does not list it.
        /// </summary>
        void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            bool hasRemoveAds = false;
            if (storeScriptable != null)
            {
                for (int i = 0; i < storeScriptable.packsInfo.Count; i++)
                {
                    StoreScriptable.PacksInfo pack = storeScriptable.packsInfo[i];
                    if (string.IsNullOrEmpty(pack.packSku))
                    {
                        continue;
                    }
                    builder.AddProduct(pack.packSku, pack.isConsumable ? ProductType.Consumable : ProductType.NonConsumable);
                    if (pack.packSku.Equals(RemoveAdsSku))
                    {
                        hasRemoveAds = true;
                    }
                }
            }
            if (!hasRemoveAds)
            {
                builder.AddProduct(RemoveAdsSku, ProductType.NonConsumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// The result comes through itemPurchasedCallBack: at once as false when billing is not
        /// ready or the product is unknown or unavailable, otherwise when billing answers.
        /// </summary>
        public void PurchaseProduct(string sku)
        {
            if (!IsInitialized())
            {
                Debug.Log("Purchase of " + sku + " failed: billing is not initialized");
                RaisePurchased(false, sku);
                return;
            }
            Product product = storeController.products.WithID(sku);
            if (product != null && product.availableToPurchase)
            {
                storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("Purchase of " + sku + " failed: the product is unknown or not available");
                RaisePurchased(false, sku);
            }
        }

        void RaisePurchased(bool isPurchased, string sku)
        {
            if (itemPurchasedCallBack != null)
            {
                itemPurchasedCallBack(isPurchased, sku);
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            storeController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Billing initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            RaisePurchased(true, e.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
            RaisePurchased(false, product.definition.id);
        }
    }
}
