/*
 * Runs Unity IAP store setup for three products and tracks whether the "quizpass" non-consumable,
 * used as the battle pass, is owned. Start begins initialization and a 10-second fallback
 * coroutine; whichever finishes first activates dataController, using the store receipt after a
 * successful init or the PlayerPrefs "purchasedBattlePass" flag after the timeout. Purchases go
 * through BuyProductID, and the store calls back into ProcessPurchase, which sets the static flag,
 * persists it and raises OnSuccessPurchaseBattlePass. The static controller and flags are shared
 * by every instance and survive scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPData : MonoBehaviour, IStoreListener
{
    [SerializeField]
    private GameObject dataController;
    /// <summary>
    /// Both stay null until OnInitialized assigns them, and IsInitialized requires both.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// These IDs are registered with the builder and matched in ProcessPurchase, so a change must
    /// stay consistent across both.
    /// </summary>
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "quizpass";
    public static string kProductIDSubscription = "subscription";

    public delegate void PirchaseAction();
    /// <summary>
    /// Raised only after battlePassBuyed and PlayerPrefs are updated, so handlers can read the new
    /// flag.
    /// </summary>
    public static event PirchaseAction OnSuccessPurchaseBattlePass;

    /// <summary>
    /// Store-specific IDs override the generic subscription ID on the Apple and Google Play stores.
    /// </summary>
    private static string
        kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string
        kProductNameGooglePlaySubscription =
            "com.unity3d.subscription.original";

    /// <summary>
    /// Written by the fallback coroutine, CheckBattlePass and ProcessPurchase.
    /// </summary>
    public static bool battlePassBuyed = false;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        // A later instance skips a second initialization once the static controller is set.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        // The string form is required so the string-based StopCoroutine in OnInitialized can stop
        // it.
        StartCoroutine("StartInternetChecking");
    }
    /// <summary>
    /// Set only in OnInitialized; this is separate from the IsInitialized method.
    /// </summary>
    public static bool isInitialized = false;

    IEnumerator StartInternetChecking()
    {
        yield return new WaitForSeconds(10f);
        // If the store has not initialized after 10 seconds, the stored flag is used instead.
        // After OnInitializeFailed this still runs, so dataController is activated a second time.
        if (!isInitialized)
        {
            battlePassBuyed = PlayerPrefs.GetInt("purchasedBattlePass") == 1;
            dataController.SetActive(true);
        }

        Debug.Log("Internet lost");
    }

    public void InitializePurchasing()
    {
        Debug.Log("zzzzz InitializePurchasing");

        if (IsInitialized())
        {
            Debug.Log("zzzzz InitializePurchasing  IsInitialized");
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
            { kProductNameAppleSubscription, AppleAppStore.Name },
            { kProductNameGooglePlaySubscription, GooglePlay.Name },
        });

        // Asynchronous: the result arrives later in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        Debug.Log("m_StoreController " + m_StoreController);
        Debug.Log("m_StoreExtensionProvider " + m_StoreExtensionProvider);
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable()
    {
        BuyProductID(kProductIDConsumable);
    }


    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an ID not in the configuration, hence the null check.
            Product product = m_StoreController.products.WithID(productId);
            Debug.Log("product " + product);
            Debug.Log("product.availableToPurchase " + (product != null && product.availableToPurchase));
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }


        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            Debug.Log("RestorePurchases started ...");


            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Restored transactions are delivered through ProcessPurchase; this callback only
            // reports whether the restore request succeeded.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        // Must come after the assignment above, since CheckBattlePass reads m_StoreController.
        CheckBattlePass();

        isInitialized = true;
        StopCoroutine("StartInternetChecking");
        dataController.SetActive(true);
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        // The battle pass flag is left unchanged here; the still-running coroutine applies the
        // stored value later.
        dataController.SetActive(true);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison gives an exact, culture-independent match on the product ID.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            battlePassBuyed = true;
            PlayerPrefs.SetInt("purchasedBattlePass", 1);
            if (OnSuccessPurchaseBattlePass != null)
            {
                OnSuccessPurchaseBattlePass();
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every branch, including unrecognized IDs, so the store treats
        // each transaction as finished.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


    public void BuyBattlePass()
    {
        BuyNonConsumable();
    }

    public void CheckBattlePass()
    {
        Product product = m_StoreController.products.WithID(kProductIDNonConsumable);
        if (product != null && product.hasReceipt)
        {
            battlePassBuyed = true;
            PlayerPrefs.SetInt("purchasedBattlePass", 1);
            Debug.Log("Buyed");
        }
        else
        {
            // A missing receipt overwrites any stored 1 with 0, so a later offline fallback reads
            // false.
            PlayerPrefs.SetInt("purchasedBattlePass", 0);
            Debug.Log("Not Buyed");
        }

    }
}
