using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InappController : MonoBehaviour,IStoreListener
{

    /// <summary>
    /// Static so the store connection outlives this component; Start only initializes while it is
    /// still null.
    /// </summary>
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private static string pack1Consumable = "com.lanbenex.insatiaio.pack1";
    private static string pack2Consumable = "com.lanbenex.insatiaio.pack2";
    private static string pack3Consumable = "com.lanbenex.insatiaio.pack3";
    private static string pack4Consumable = "com.lanbenex.insatiaio.pack4";
    private static string pack5Consumable = "com.lanbenex.insatiaio.pack5";
    private static string pack6Consumable = "com.lanbenex.insatiaio.pack6";
    private static string kProductIDNonConsumable = "com.lanbenex.insatiaio.noads";
    private static string kProductNameNoAds = "com.lanbenex.insatiaio.noads";


    public Text pack1Price, pack2Price, pack3Price, pack4Price, pack5Price, pack6Price;

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            InitializePurchasing(); // Begin to configure our connection to Purchasing
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(pack1Consumable, ProductType.Consumable, new IDs
        {
            { pack1Consumable, GooglePlay.Name},
            { pack1Consumable, AppleAppStore.Name}
        });
            // Each pack uses the same id on Google Play and the Apple App Store, and the purchase
            // and price lookups below match on that id.
            builder.AddProduct(pack2Consumable, ProductType.Consumable, new IDs
        {
            { pack2Consumable, GooglePlay.Name},
            { pack2Consumable, AppleAppStore.Name}
        });builder.AddProduct(pack3Consumable, ProductType.Consumable, new IDs
        {
            { pack3Consumable, GooglePlay.Name},
            { pack3Consumable, AppleAppStore.Name}
        });builder.AddProduct(pack4Consumable, ProductType.Consumable, new IDs
        {
            { pack4Consumable, GooglePlay.Name},
            { pack4Consumable, AppleAppStore.Name}
        });builder.AddProduct(pack5Consumable, ProductType.Consumable, new IDs
        {
            { pack5Consumable, GooglePlay.Name},
            { pack5Consumable, AppleAppStore.Name}
        });builder.AddProduct(pack6Consumable, ProductType.Consumable, new IDs
        {
            { pack6Consumable, GooglePlay.Name},
            { pack6Consumable, AppleAppStore.Name}
        });
      
        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed. Until
        // then IsInitialized is false, and purchase or restore requests are only logged and
        // dropped.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Pack numbers 1 to 6 map to pack1 to pack6. Other values are still counted in analytics but
    /// buy nothing.
    /// </summary>
    public void BuyConsumable(int packNumber)
    {
        AnalyticLogManager.InnAppClicked(packNumber);
        if (packNumber == 1)
        {
            BuyProductID(pack1Consumable);
        }
        else if (packNumber == 2)
        {
            BuyProductID(pack2Consumable);

        }else if (packNumber == 3)
        {
            BuyProductID(pack3Consumable);

        }else if (packNumber == 4)
        {
            BuyProductID(pack4Consumable);

        }else if (packNumber == 5)
        {
            BuyProductID(pack5Consumable);
        }else if (packNumber == 6)
        {
            BuyProductID(pack6Consumable);
        }
    }
    public void BuyNonConsumable()
    {
    }

    /// <summary>
    /// Exceptions are caught and logged only; the caller gets no failure signal.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        // Complete the unexpected exception handling ...
        catch (Exception e)
        {
            // ... by reporting any unexpected exception for later diagnosis.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Prices come from the store's localized strings; labels for products the store does not
    /// return keep their existing text. All six price Text fields must be assigned.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing
        m_StoreController = controller;               
        m_StoreExtensionProvider = extensions; 
        foreach(Product item in m_StoreController.products.all) {
     
                if (item.definition.id.Equals(pack1Consumable))
                {
                    pack1Price.text = item.metadata.localizedPriceString;
                }else if (item.definition.id.Equals(pack2Consumable))
                {
                    pack2Price.text = item.metadata.localizedPriceString;
                }else if (item.definition.id.Equals(pack3Consumable))
                {
                    pack3Price.text = item.metadata.localizedPriceString;
                }else if (item.definition.id.Equals(pack4Consumable))
                {
                    pack4Price.text = item.metadata.localizedPriceString;
                }else if (item.definition.id.Equals(pack5Consumable))
                {
                    pack5Price.text = item.metadata.localizedPriceString;
                }else if (item.definition.id.Equals(pack6Consumable))
                {
                    pack6Price.text = item.metadata.localizedPriceString;
                }
        }

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Returning Complete tells Unity Purchasing the purchase is finished and will not be delivered
    /// again. The coins and IsNoAds must therefore be granted before returning. Every pack also
    /// turns on IsNoAds.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, pack1Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Items.coinCountPlayerHas += 600;
            Items.IsNoAds = true;
        }else if (String.Equals(args.purchasedProduct.definition.id, pack2Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Items.coinCountPlayerHas += 1300;
            Items.IsNoAds = true;

        }        
        else if (String.Equals(args.purchasedProduct.definition.id, pack3Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Items.coinCountPlayerHas += 4200;
            Items.IsNoAds = true;

        }        
        else if (String.Equals(args.purchasedProduct.definition.id, pack4Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Items.coinCountPlayerHas += 9500;
            Items.IsNoAds = true;
        }        
        else if (String.Equals(args.purchasedProduct.definition.id, pack5Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Items.coinCountPlayerHas += 20000;
            Items.IsNoAds = true;

        }        
        else if (String.Equals(args.purchasedProduct.definition.id, pack6Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Items.coinCountPlayerHas += 56000;
            Items.IsNoAds = true;

        }

        // Unknown ids still reach analytics and are completed without granting anything.
        AnalyticLogManager.InnAppBuy(args.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id, not the general one used elsewhere.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
