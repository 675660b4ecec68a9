using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static facade over the platform billing backend. The plug-in answers with messages to the scene
/// object that holds this component; its receivers parse them with the backend and raise the
/// events.
/// </summary>
public class VallarixPayment : MonoBehaviour {
    private static IVallarixPayment _instance;

    public static event Action OnPaymentSystemEstablished;
    public static event Action OnPaymentSystemFailed;
    public static event Action<List<VallarixPaymentItem>> OnItemListRetrieved;
    public static event Action<List<VallarixPaymentPurchaseResult>> OnGetPurchasedItemsCompleted;
    public static event Action<VallarixPaymentPurchaseResult> OnPurchaseCompleted;
    public static event Action OnPurchaseFailed;
    public static event Action OnPurchaseCanceled;

    private void Awake() {
#if UNITY_IPHONE
        _instance = new VallarixPayment_iOS();
#else
        _instance = new VallarixPayment_Android();
#endif
        _instance.Initialize();
    }

    public static void BindService() {
        _instance.BindService();
    }

    public static void UnbindService() {
        _instance.UnbindService();
    }

    public static void GetItemList(string[] items) {
        _instance.GetItemList(items);
    }

    public static void PurchaseItem(string item, string developerPayload) {
        _instance.PurchaseItem(item, developerPayload);
    }

    public static void ConsumeItem(string token) {
        _instance.ConsumeItem(token);
    }

    public static void GetPurchasedItems() {
        _instance.GetPurchasedItems();
    }

    /// <summary>
    /// The receivers below are reached only through messages from native code, so their names must
    /// stay unchanged.
    /// </summary>
    private void PaymentSystemEstablished() {
        Debug.Log("VallarixPayment: PaymentSystemEstablished!");
        if (OnPaymentSystemEstablished != null)
            OnPaymentSystemEstablished();
    }

    private void PaymentSystemFailed() {
        Debug.Log("VallarixPayment: PaymentSystemFailed!");
        if (OnPaymentSystemFailed != null)
            OnPaymentSystemFailed();
    }

    private void ItemListRetrieved(string itemsJson) {
        var items = _instance.ParseItemList(itemsJson);
        if (OnItemListRetrieved != null)
            OnItemListRetrieved(items);
    }

    private void PurchasedItemsRetrieved(string purchasesJson) {
        var purchases = _instance.ParsePurchaseDataList(purchasesJson);
        if (OnGetPurchasedItemsCompleted != null)
            OnGetPurchasedItemsCompleted(purchases);
    }

    private void PurchaseCompleted(string purchaseJson) {
        var purchase = _instance.ParsePurchaseData(purchaseJson);
        Debug.Log(string.Format("VallarixPayment: PurchaseCompleted {0}", purchase.ProductId));
        if (OnPurchaseCompleted != null)
            OnPurchaseCompleted(purchase);
    }

    private void PurchaseFailed() {
        Debug.Log("VallarixPayment: PurchaseFailed!");
        if (OnPurchaseFailed != null)
            OnPurchaseFailed();
    }

    private void PurchaseCanceled() {
        Debug.Log("VallarixPayment: PurchaseCanceled!");
        if (OnPurchaseCanceled != null)
            OnPurchaseCanceled();
    }
}
