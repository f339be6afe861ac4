using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Singleton store listener selling one non-consumable product, remove ads. Outcomes are reported
/// through the three Action fields.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Must equal the product ID configured in each store. ProcessPurchase compares against it
    /// ordinally, so case matters.
    /// </summary>
    public static string removeAdsID = "bloxy_removeads";

    public Action OnPurchaseIsInitiated;
    public Action OnPurchaseIsSuccessful;
    public Action OnPurchaseHasFailed;
   

    #region Singleton
    public static Purchaser instance;

    /// <summary>
    /// The first instance wins, and a duplicate destroys its GameObject.
    /// </summary>
    void Awake() 
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

    //The Unity Purchasing system
    private static IStoreController m_StoreController;
    /// <summary>
    /// Static, so the store connection outlives this component and Start skips initialising when it
    /// is already set.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;
    // Start is called before the first frame update
    void Start()
    {             
        // If we havent set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
        Debug.Log("No Ads ID: " + removeAdsID);
    }        

    public void InitializePurchasing()
    {
        //If we have already connected to purchasing ...
        if (IsInitialized())
        {
            //... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        // Add a product to sell / restore by way of its identifier, associating the general identifier with its store-specific identifiers.
        builder.AddProduct(removeAdsID, ProductType.NonConsumable);
        
        // Runs asynchronously. Until OnInitialized arrives, IsInitialized is false, so buying
        // fails and restoring does nothing.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        //Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// When the local flag is already 1 it returns without firing any event.
    /// </summary>
    public void BuyNoAds()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 1) // Did User Buy ad remove
        {
            Debug.Log("Already bought No Ads");
            return;
        }
        BuyProductID(removeAdsID);
    }

    /// <summary>
    /// OnPurchaseIsInitiated fires before the product lookup, so if the lookup fails, listeners get
    /// Initiated and then Failed.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // Trigger event for start purchase
            if (OnPurchaseIsInitiated != null)
            {
                OnPurchaseIsInitiated();
            }

            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: {0}", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

                // Trigger event for purchase failed
                if (OnPurchaseHasFailed != null)
                {
                    OnPurchaseHasFailed();
                }
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");

            // Trigger event for purchase failed
            if (OnPurchaseHasFailed != null)
            {
                OnPurchaseHasFailed();
            }
        }
    }

    /// <summary>
    /// Only Apple platforms run a restore. Restored items arrive through ProcessPurchase, which
    /// sets the no-ads flag again. On other platforms no event fires.
    /// </summary>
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

    //  
    // --- IStoreListener
    //

    // Called when Unity IAP is ready to make purchases.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    // Called when Unity IAP encounters an unrecoverable initialization error.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Nothing retries here. The store stays uninitialised for the session unless
        // InitializePurchasing is called again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    // Called when a purchase completes.
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
       // If the product ID is still the noads id ...
        if (String.Equals(args.purchasedProduct.definition.id, removeAdsID, StringComparison.Ordinal))
        {
            // We have made sure we bought the no Ads package.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: {0}", args.purchasedProduct.definition.id));

            // Save the no ads sale (or other sku) to player prefs
            PlayerPrefs.SetInt(Obderex_PrefKeys.HasRemovedAds, 1);

            //////////////////////////////////
            /// Trigger purchase succesful here
            if (OnPurchaseIsSuccessful != null)
            {
                // The flag is written before listeners run, so they already see HasRemovedAds as
                // true.
                OnPurchaseIsSuccessful();
            }
        }
        // Otherwise ...
        else
        {
            // The product was not recognized by the app.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            /// Trigger purchase unrecognised/failed here
            if (OnPurchaseHasFailed != null)
            {
                // Complete is returned for unrecognised products too, so the store does not
                // deliver them again.
                OnPurchaseHasFailed();
            }

        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    // Called when a purchase fails.
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));

        // Trigger event for purchase failed
        if (OnPurchaseHasFailed != null)
        {
            // Fires for user cancels as well as errors. Listeners get no argument, so they cannot
            // tell which happened.
            OnPurchaseHasFailed();
        }
    }
}
