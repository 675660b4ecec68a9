/*
 * Wraps a Java payment object. Requests go out as method calls by name, and results that come back
 * as JSON text are parsed here into item and purchase objects. Initialize must run first, since
 * every request uses the object it creates, while the three parse methods work on text alone and
 * need no Java object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

public class VallarixPayment_Android : IVallarixPayment {
    private AndroidJavaObject _paymentObject;

    public void Initialize() {
        _paymentObject = new AndroidJavaObject("com.vallarix.payment.VallarixPayment");
    }

    public void BindService() {
        _paymentObject.Call("BindService");
    }

    public void UnbindService() {
        _paymentObject.Call("UnbindService");
    }

    /// <summary>
    /// Uses raw JNI rather than Call because a string[] binds directly as Call's params object[]
    /// and would be spread into separate arguments; here Java gets one string array.
    /// </summary>
    public void GetItemList(string[] items) {
        IntPtr itemsArray = AndroidJNIHelper.ConvertToJNIArray(items);
        
        jvalue[] jParams = new jvalue[1];
        jParams[0].l = itemsArray;

        IntPtr methodID = AndroidJNIHelper.GetMethodID(_paymentObject.GetRawClass(), "GetItemList");
        AndroidJNI.CallVoidMethod(_paymentObject.GetRawObject(), methodID, jParams);
        // Frees the local reference created by ConvertToJNIArray once the call has returned, so
        // repeated calls don't pile up references.
        AndroidJNI.DeleteLocalRef(itemsArray);
    }

    public void PurchaseItem(string item, string developerPayload) {
        _paymentObject.Call("PurchaseItem", item, developerPayload);
    }

    public void ConsumeItem(string token) {
        _paymentObject.Call("ConsumeItem", token);
    }

    public void GetPurchasedItems() {
        _paymentObject.Call("GetPurchasedItems");
    }

    /// <summary>
    /// Expects an object whose "Products" array holds one object per product. For example,
    /// {"Products":[{"productId":"a"}]} yields a list of one item whose ProductId is "a".
    /// </summary>
    public List<VallarixPaymentItem> ParseItemList(string itemsJson) {
        List<VallarixPaymentItem> items = new List<VallarixPaymentItem>();

        JSONArray itemsList = JSONObject.Parse(itemsJson).GetArray("Products");

        foreach (JSONValue item in itemsList) {
            JSONObject itemObj = item.Obj;

            items.Add(new VallarixPaymentItem() {
                Title = itemObj.GetString("title"),
                CurrencyCode = itemObj.GetString("price_currency_code"),
                Description = itemObj.GetString("description"),
                Price = itemObj.GetString("price"),
                ProductId = itemObj.GetString("productId")
            });
        }

        return items;
    }

    /// <summary>
    /// purchaseState is read as a number and cast through int to the enum, so a value of 1 becomes
    /// the enum member whose value is 1.
    /// </summary>
    public VallarixPaymentPurchaseResult ParsePurchaseData(string purchaseData) {
        JSONObject purchaseObj = JSONObject.Parse(purchaseData);

        return new VallarixPaymentPurchaseResult() {
            ProductId = purchaseObj.GetString("productId"),
            DeveloperPayload = purchaseObj.GetString("developerPayload"),
            OrderId = purchaseObj.GetString("orderId"),
            PurchaseToken = purchaseObj.GetString("purchaseToken"),
            PurchaseState = (VallarixPaymentPurchaseStates)(int) purchaseObj.GetNumber("purchaseState")
        };
    }

    public List<VallarixPaymentPurchaseResult> ParsePurchaseDataList(string purchaseData) {
        List<VallarixPaymentPurchaseResult> purchases = new List<VallarixPaymentPurchaseResult>();

        JSONArray purchaseList = JSONObject.Parse(purchaseData).GetArray("Products");

        foreach (JSONValue item in purchaseList) {
            JSONObject itemObj = item.Obj;

            // Each element is written back to JSON text and parsed again by ParsePurchaseData, so
            // single and list results share one field mapping.
            purchases.Add(ParsePurchaseData(itemObj.ToString()));
        }
        
        return purchases;
    }
}
