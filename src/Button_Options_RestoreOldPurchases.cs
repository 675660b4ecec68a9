/*
 * Restores earlier store purchases. A click shows the loading screen, subscribes to the payment
 * binding results and binds the service. Once bound, it switches to the purchased-items event and
 * asks for the list; the results are applied to user data and saved, and a success message
 * appears. If binding fails, it unsubscribes, hides the loading screen and shows a failure
 * message. Each handler removes its own subscriptions first, so repeated clicks don't stack
 * handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button_Options_RestoreOldPurchases : MonoBehaviour 
{
    void OnClick()
    {
        VallarixPayment.OnPaymentSystemEstablished += OnPaymentSystemEstablished;
        VallarixPayment.OnPaymentSystemFailed += OnPaymentSystemFailed;
        Vallarix.Instance.LoadingScreen.SetActive(true);
        VallarixPayment.BindService();
    }

    void OnPaymentSystemEstablished()
    {
        VallarixPayment.OnPaymentSystemEstablished -= OnPaymentSystemEstablished;
        VallarixPayment.OnPaymentSystemFailed -= OnPaymentSystemFailed;

        VallarixPayment.OnGetPurchasedItemsCompleted += OnGetPurchasedItemsCompleted;
        VallarixPayment.GetPurchasedItems();
    }

    void OnGetPurchasedItemsCompleted(List<VallarixPaymentPurchaseResult> purchases)
    {
        VallarixPayment.OnGetPurchasedItemsCompleted -= OnGetPurchasedItemsCompleted;

        foreach (var purchase in purchases)
        {
            // Entries in any state other than Purchased are skipped.
            if (purchase.PurchaseState != VallarixPaymentPurchaseStates.Purchased)
                continue;

            // Uses the same product IDs and rewards as StoreController.OnPurchaseCompleted. A
            // money pack adds its amount once for every Purchased entry in the list, and unknown
            // IDs are ignored.
            switch (purchase.ProductId)
            {
                case "money_pack_20k":
                    Vallarix.Instance.UserData.Money += 20000;
                    break;
                case "money_pack_55k":
                    Vallarix.Instance.UserData.Money += 55000;
                    break;
                case "money_pack_120k":
                    Vallarix.Instance.UserData.Money += 120000;
                    break;
                case "money_pack_275k":
                    Vallarix.Instance.UserData.Money += 275000;
                    break;
                case "double_money":
                    Vallarix.Instance.UserData.IsDoubleMoney = true;
                    break;
                case "remove_ads":
                    Vallarix.Instance.UserData.IsAdsRemoved = true;
                    VallarixAdmob.HideBanner();
                    VallarixAdmob.IsAdsRemoved = true;
                    break;
            }
        }

        // User data is saved once after the loop, even when no entry matched.
        Vallarix.Instance.SaveUserData();
        Vallarix.Instance.LoadingScreen.SetActive(false);
        InformationScreenController.Initialize(Loc.Information_Success_, Loc.Store_Old_Purchase_Success, false);
    }

    void OnPaymentSystemFailed()
    {
        VallarixPayment.OnPaymentSystemEstablished -= OnPaymentSystemEstablished;
        VallarixPayment.OnPaymentSystemFailed -= OnPaymentSystemFailed;
        Vallarix.Instance.LoadingScreen.SetActive(false);
        InformationScreenController.Initialize(Loc.Information_Failed_, Loc.Store_Old_Purchase_Failed, false);
    }
}
