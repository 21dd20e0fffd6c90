/*
 * Sets up Unity IAP with one non-consumable remove-ads product and keeps the store controller in
 * static fields shared by every instance. A completed remove-ads purchase is recorded in
 * PlayerPrefs. Purchases go through BuyProductID only after OnInitialized has stored the
 * controller and extensions.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string removeAdsProductId = "tt.removeads";

    private static IStoreController iStoreController;
    private static IExtensionProvider iExtensionProvider;

    private void Start()
    {
        // A failed initialization leaves the controller null, so a later Start tries again.
        if (iStoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        iStoreController = controller;
        iExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Uses an ordinal comparison; any other product id is still reported Complete without
        // setting the flag.
        if (string.Equals(args.purchasedProduct.definition.id, removeAdsProductId, System.StringComparison.Ordinal))
            PlayerPrefs.SetString("RemoveAds", "Yes");

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(removeAdsProductId, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return iStoreController != null && iExtensionProvider != null;
    }

    public void BuyConsumable(string _productId)
    {
        BuyProductID(_productId);
    }

    /// <summary>
    /// Both buy methods share BuyProductID, so the product's type comes from the builder, not from
    /// the method called.
    /// </summary>
    public void BuyNonConsumable(string _productId)
    {
        BuyProductID(_productId);
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = iStoreController.products.WithID(productId);

            // Does nothing when the store is not ready, the id is unknown, or the product cannot
            // be bought.
            if (product != null && product.availableToPurchase)
            {
                iStoreController.InitiatePurchase(product);
            }
        }
    }
}
