/*
 * Wraps an Android billing plugin behind static methods and static events. Public calls such as
 * requestProductData, purchaseProduct and restoreCompletedTransactions pass string arguments to
 * static methods of a Java class; in the Unity editor they skip Java and raise a fixed outcome at
 * once. Results come back as string messages to the instance methods of a hidden component, which
 * hand them to the static On... methods that log them and raise the matching events. When
 * auto-update is enabled, completed purchases are recorded in a shared list that
 * isProductPurchased reads and restoreCompletedTransactions clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchasePlugin : MonoBehaviour
{
    public delegate void EventType_ProductDataArray(ProductData[] pd);
    public delegate void EventType_String(string s);
    public delegate void EventType_String_Int(string s, int i);
    public delegate void EventType_String_String(string s1, string s2);
    public delegate void EventTypeNullArgs();
    /// <summary>
    /// Each event stays null until something subscribes; every raiser below checks for null before
    /// invoking.
    /// </summary>
    public static event EventType_ProductDataArray onProductsRequestDidReceiveResponse       = null;
    public static event EventType_String_Int       onRestoredTransaction                     = null;
    public static event EventType_String_Int       onCompletedTransaction                    = null;
    public static event EventType_String           onCancelledTransaction                    = null;
    public static event EventType_String_String    onFailedTransaction                       = null;
    public static event EventTypeNullArgs          onRestoreCompletedTransactionsFinished    = null;
    public static event EventType_String           onFailedToRestoreCompletedTransactions    = null;

    //data structures
    public class ProductData
    {
        /// <summary>
        /// Fields keep the raw strings from the response; price stays text and is not parsed.
        /// </summary>
        public readonly string identifier;
        public readonly string price;
        public readonly string title;
        public readonly string description;

        public ProductData(string productIdentifier,
            string productPrice,
            string productTitle,
            string productDescription)
        {
            identifier = productIdentifier;
            price = productPrice;
            title = productTitle;
            description = productDescription;
        }
    };
    #region Fields

    /// <summary>
    /// Every Java call in this class looks up this class by name.
    /// </summary>
    private static string nativeJavaClassName = "com.UnityGoogleIapPlugin.GoogleIapWrapper";
    /// <summary>
    /// Changed only by the OnInitIapSuccess and OnInitIapFail messages, so canMakePayments reports
    /// false until an init message says otherwise.
    /// </summary>
    private static bool canUseIap = false;

    /// <summary>
    /// Initialized before m_isInitialed, so the receiving component already exists when
    /// initialPlugin starts billing on the Java side.
    /// </summary>
    private static readonly InAppPurchasePlugin iapp = new GameObject("InAppPurchasePluginReceive#").AddComponent<InAppPurchasePlugin>();

    /// <summary>
    /// Running initialPlugin from a field initializer starts billing when the class is first
    /// initialized, with no explicit setup call.
    /// </summary>
    private static bool m_isInitialed = initialPlugin();

    private static bool m_bInAppPurchaseAutoUpdate = false;
    private static bool m_isInAppPurchaseUpdated = false;

    static List<string> m_purchasedProducts = new List<string>();

    /// <summary>
    /// m_separator0 joins product ids in requests and splits products in responses; m_separator1
    /// splits the fields of one product.
    /// </summary>
    private static string m_separator0 = new string(new char[1] { (char)0xFFFF });
    private static string m_separator1 = new string(new char[1] { (char)0xFFFE });

    #endregion

    #region Method
    
    void Start()
    {
        // Keeps the receiver alive across scene loads, then disables the component.
        GameObject.DontDestroyOnLoad(this);
        iapp.enabled = false;
    }

    /// <summary>
    /// These message methods turn plugin callbacks into the static raisers; nothing in this class
    /// calls them directly. A successful purchase is always reported with quantity 1.
    /// </summary>
    void OnLaunchPurchaseSuccess(String message){
        OnCompletedTransaction(message, 1);
    }

    void OnLaunchPurchaseCancel(String message){
        OnCancelledTransaction(message);
    }

    void OnLaunchPurchaseFail(String message) {
        // The message must hold fields joined by '+': the first is the product id and the second
        // the error text, so "gems+timeout" gives id "gems" and error "timeout"; any text after a
        // second '+' is dropped.
        string[] results= message.Split("+"[0]);
        OnFailedTransaction(results[0], results[1]);
    }

    void OnRestoreTransactionsFinished(String message){
        OnRestoreCompletedTransactionsFinished();
    }

    void OnRestoreTransactionsFail(String message){
        OnFailedToRestoreCompletedTransactions(message);
    }

    void OnInitIapSuccess(String message){
        canUseIap = true;
    }

    void OnInitIapFail(String message){
        // Logs the reason and keeps purchases unavailable.
        Debug.Log("*Iap init error - " + message);
        canUseIap = false;
    }

    ////////////////////////////////////////////////////////
    //////////// _IAP functions ///////////////////
    private static void _addTransactionObserverIAP()
    {
        //prepare android java object for use from native code    
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
         // Sends the key from MyGameSetting.iapKey to start billing; canUseIap changes only when
         // one of the init messages arrives afterwards.
         javaClass.CallStatic("InitIAB", MyGameSetting.iapKey);
        }
    }
    
    private static bool initialPlugin()
    {
        // In the editor no Java call is made, so canUseIap stays false.
        if (!Application.isEditor)
        {
           _addTransactionObserverIAP();
        }
        if (m_isInitialed)
        {
            m_isInitialed = true;
        }

        // Returns true on every platform.
        return true;
    }

    private static bool _canMakePaymentsIAP()
    {
       return canUseIap;
    }

    public static bool canMakePayments()
    {
        // The editor always gets false; on a device the answer is whatever the last init message
        // set.
        return !(Application.isEditor) ? _canMakePaymentsIAP() : false;
    }

    private static void _requestProductDataIAP(string productIdsSequence)
    {
        //prepare android java object for use from native code    
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
        javaClass.CallStatic("ReSetConsumableItems",productIdsSequence);
        }
    }

    public static void requestProductData(string[] productIdentifiers)
    {
        if (Application.isEditor) 
        {
            // The editor receives an empty response at once, which parses to an empty array.
            OnProductsRequestDidReceiveResponse(string.Empty);
        } 
        else 
        {
            // Example: ids {"a","b"} are sent as one string: a, then m_separator0, then b.
            _requestProductDataIAP(string.Join(m_separator0, productIdentifiers));
        }
    }

    private static void OnProductsRequestDidReceiveResponse(string productsSequence)
    {
        Debug.Log("OnProductsRequestDidReceiveResponse");

        if (onProductsRequestDidReceiveResponse != null)
        {
            // The response is parsed only when a subscriber exists.
            onProductsRequestDidReceiveResponse(parseProductsSequence(productsSequence));
        }
    }

    private static void _purchaseProductIAP(string productIdentifier, int quantity)
    {
        //prepare android java object for use from native code    
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
            javaClass.CallStatic("LanchPurchase", productIdentifier,true);
        }
    }

    public static void purchaseProduct(string productIdentifier)
    {
        purchaseProduct(productIdentifier, 1);
    }

    public static void purchaseProduct(string productIdentifier, int quantity)
    {
        if (Application.isEditor) 
        {
            // The editor has no store, so every purchase there ends at once as a cancellation.
            OnCancelledTransaction(productIdentifier);
        } 
        else 
        {
            _purchaseProductIAP(productIdentifier, quantity);
        }
    }

    private static void OnRestoredTransaction(string productId, int quantity)
    {
        Debug.Log(string.Format("OnRestoredTransaction:{0}#{1}", productId, quantity));
        if (onRestoredTransaction != null)
        {
            onRestoredTransaction(productId, quantity);
        }
    }

    private static void OnCompletedTransaction(string productId, int quantity)
    {
        Debug.Log(string.Format("OnCompletedTransaction:{0}#{1}", productId, quantity));
        if (onCompletedTransaction != null)
        {
            onCompletedTransaction(productId, quantity);
        }
    }

    private static void OnCancelledTransaction(string productId)
    {
        Debug.Log(string.Format("OnCancelledTransaction:{0}", productId));
        if (onCancelledTransaction != null)
        {
            onCancelledTransaction(productId);
        }
    }

    private static void OnFailedTransaction(string productId, string errorDescription)
    {
        Debug.Log(string.Format("OnFailedTransaction:{0}#{1}", productId, errorDescription));
        if (onFailedTransaction != null)
        {
            onFailedTransaction(productId, errorDescription);
        }
    }

    private static void _restoreCompletedTransactionsIAP()
    {
        //prepare android java object for use from native code    
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
            javaClass.CallStatic("RestoreTransactions");
        }
    }

    public static void restoreCompletedTransactions()
    {
        // Marks state stale and empties the purchase list before asking for a restore, so
        // isProductPurchased returns false for every id until the auto-update handler records
        // purchases again.
        isInAppPurchaseUpdated = false;
        m_purchasedProducts.Clear();
        if (Application.isEditor)
        {
            // Restores in the editor finish immediately with nothing restored.
            OnRestoreCompletedTransactionsFinished();
        }
        else
        {
            _restoreCompletedTransactionsIAP();
        }
    }

    private static void OnRestoreCompletedTransactionsFinished()
    {
        // Only a finished restore sets this flag; a failed restore leaves it false.
        isInAppPurchaseUpdated = true;
        Debug.Log("OnRestoreCompletedTransactionsFinished");
        if (onRestoreCompletedTransactionsFinished != null)
        {
            onRestoreCompletedTransactionsFinished();
        }
    }

    private static void OnFailedToRestoreCompletedTransactions(string errorDescription)
    {
        Debug.Log(string.Format("OnFailedToRestoreCompletedTransactions:{0}", errorDescription));
        // Shows an alert with the error text and a single OK button before subscribers hear of the
        // failure.
        AlertViewPlugin.showAlertView(string.Empty, errorDescription, new string[] { "OK" }, null);
        if(onFailedToRestoreCompletedTransactions != null)
        {
            onFailedToRestoreCompletedTransactions(errorDescription);
        }
    }

    public static void setInAppPurchaseAutoUpdate(bool bEnable)
    {
        if (bEnable)
        {
            // This guard stops a second enable from subscribing didPurchasedProduct twice.
            if (!m_bInAppPurchaseAutoUpdate)
            {
                Debug.Log("setInAppPurchaseAutoUpdate: Enable");
                m_bInAppPurchaseAutoUpdate = true;
                onRestoredTransaction += didPurchasedProduct;
                onCompletedTransaction += didPurchasedProduct;
            }
        }
        else
        {
            Debug.Log("setInAppPurchaseAutoUpdate: Disable");
            m_bInAppPurchaseAutoUpdate = false;            
            // Removing a handler that was never added leaves the event unchanged, so disabling
            // twice has no extra effect.
            onRestoredTransaction -= didPurchasedProduct;
            onCompletedTransaction -= didPurchasedProduct;
        }
    }

    public static bool isProductPurchased(string identifier)
    {
        // Linear search; each id appears at most once because didPurchasedProduct checks before
        // adding.
        return m_purchasedProducts.Contains(identifier);
    }

    public static bool isInAppPurchaseUpdated
    {
        get { return m_isInAppPurchaseUpdated; }
        private set { m_isInAppPurchaseUpdated = value; }
    }
    ////////////////////////////////////////////////////////
    private static void didPurchasedProduct(string identifier, int quantity)
    {
        Debug.Log(string.Format("didPurchasedProduct:{0}#{1}", identifier, quantity));
        // quantity is only logged; a product counts as purchased once, however many times it is
        // reported.
        if (!isProductPurchased(identifier))
        {
            m_purchasedProducts.Add(identifier);
        }
    }
    private static ProductData[] parseProductsSequence(string productsSequence)
    {
        // Worked case: an empty string splits into one empty product with a single field, which is
        // skipped, so the result is an empty array.
        string[] products = productsSequence.Split(m_separator0.ToCharArray());
        int nLength = products.Length;
        char[] separator1 = m_separator1.ToCharArray();
        ProductData[] results = new ProductData[nLength];

        int nPosition = 0;
        foreach (string productData in products)
        {
            string[] values = productData.Split(separator1);
            Debug.Log(string.Format("extracting data, length = {0}", values.Length));
            // Products with fewer than four fields are skipped; any fields after the fourth are
            // ignored.
            if (values.Length > 3)
            {
                Debug.Log(string.Format("--> got product id: {0} price: {1} title: {2} description: {3}",
                    values[0],values[1],values[2],values[3]));
                results[nPosition] = new ProductData(values[0],values[1], values[2],values[3]);
                nPosition++;
            }
        }

        // results has one slot per split product, so when some are skipped the filled entries sit
        // at the front and the trailing slots stay null; only when none parse is a new empty array
        // returned.
        return (nPosition > 0) ? results : new ProductData[] { };
    }

    #endregion
}
