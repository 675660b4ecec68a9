/*
 * Runs the store window. On enable it shows the loading screen and binds the payment service. Once
 * bound, it requests prices for AndroidItemList and passes each price to the button registered
 * under its product ID. PurchaseItem subscribes to three outcome events and every outcome removes
 * all three. A completed purchase applies the reward, saves, refreshes the money label and
 * consumes the item if it was marked consumable. Disabling the window unsubscribes and unbinds.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreController : MonoBehaviour 
{
    public string[] AndroidItemList;
    public UILabel LabelMoney;

    /// <summary>
    /// Each Button_Store_BuyItem fills this in its Awake; the keys are product IDs.
    /// </summary>
    public Dictionary<string, Button_Store_BuyItem> ItemButtons = new Dictionary<string, Button_Store_BuyItem>();

    void OnEnable()
    {
        Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
        VallarixPayment.OnPaymentSystemEstablished += OnPaymentSystemEstablished;
        VallarixPayment.OnPaymentSystemFailed += OnPaymentSystemFailed;
        Vallarix.Instance.LoadingScreen.SetActive(true);
        VallarixPayment.BindService();
        ReloadMoney();
    }

    void OnDisable()
    {
        Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
        VallarixPayment.OnPaymentSystemEstablished -= OnPaymentSystemEstablished;
        VallarixPayment.OnPaymentSystemFailed -= OnPaymentSystemFailed;
        VallarixPayment.UnbindService();
    }

    void Start()
    {
        if (Vallarix.Instance.UserData.IsAdsRemoved)
        {
            // Buttons register in Awake, which Unity runs before this Start for objects active at
            // load. A missing remove_ads or double_money key throws.
            ItemButtons["remove_ads"].DisableButton();
        }

        if (Vallarix.Instance.UserData.IsDoubleMoney)
        {
            ItemButtons["double_money"].DisableButton();
        }
    }

    void OnPaymentSystemFailed()
    {
        // Binding is retried at once while the failure message is shown. This handler stays
        // subscribed, so each further failure retries again.
        VallarixPayment.BindService();
        Vallarix.Instance.LoadingScreen.SetActive(false);
        InformationScreenController.Initialize(Loc.Information_Failed_, Loc.Store_Connection_Failed, false);
    }

    void OnPaymentSystemEstablished()
    {
        // Subscribed for each connection and removed in the handler, so each bind applies one
        // price update.
        VallarixPayment.OnItemListRetrieved += OnItemListRetrieved;
        VallarixPayment.GetItemList(AndroidItemList);
    }

    void OnItemListRetrieved(List<VallarixPaymentItem> items)
    {
        VallarixPayment.OnItemListRetrieved -= OnItemListRetrieved;

        foreach (var paymentItem in items)
        {
            // Products without a registered button are skipped.
            if (!ItemButtons.ContainsKey(paymentItem.ProductId))
                continue;

            ItemButtons[paymentItem.ProductId].Initialize(paymentItem.Price);
        }

        Vallarix.Instance.LoadingScreen.SetActive(false);
    }

    void OnEscapeButtonPressed()
    {
        Vallarix.Instance.OpenWindow(VallarixWindows.MainMenu);
    }

    void ReloadMoney()
    {
        // The n0 format adds group separators and no decimals; 275000 shows as $275,000 in an
        // English culture.
        LabelMoney.text = string.Format("${0:n0}", Vallarix.Instance.UserData.Money);
    }

    public void PurchaseItem(string item, bool isConsumable)
    {
        // Only one consumable flag is kept, and it applies to whichever purchase completes next.
        _consumeAfterPurchase = isConsumable;
        VallarixPayment.OnPurchaseFailed += OnPurchaseFailed;
        VallarixPayment.OnPurchaseCanceled += OnPurchaseCanceled;
        VallarixPayment.OnPurchaseCompleted += OnPurchaseCompleted;
        VallarixPayment.PurchaseItem(item, string.Empty);
    }

    private bool _consumeAfterPurchase;

    void OnPurchaseFailed()
    {
        VallarixPayment.OnPurchaseFailed -= OnPurchaseFailed;
        VallarixPayment.OnPurchaseCanceled -= OnPurchaseCanceled;
        VallarixPayment.OnPurchaseCompleted -= OnPurchaseCompleted;
    }

    void OnPurchaseCanceled()
    {
        VallarixPayment.OnPurchaseFailed -= OnPurchaseFailed;
        VallarixPayment.OnPurchaseCanceled -= OnPurchaseCanceled;
        VallarixPayment.OnPurchaseCompleted -= OnPurchaseCompleted;
    }

    void OnPurchaseCompleted(VallarixPaymentPurchaseResult result)
    {
        VallarixPayment.OnPurchaseFailed -= OnPurchaseFailed;                                           
        VallarixPayment.OnPurchaseCanceled -= OnPurchaseCanceled;
        VallarixPayment.OnPurchaseCompleted -= OnPurchaseCompleted;

        // Same product IDs and rewards as Button_Options_RestoreOldPurchases. Unknown IDs change
        // nothing, but user data is still saved.
        switch (result.ProductId)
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
            default:
                break;
        }

        Vallarix.Instance.SaveUserData();
        ReloadMoney();

        // The item is consumed only after the reward is saved, so the reward is stored before the
        // token is used up.
        if (_consumeAfterPurchase)
            VallarixPayment.ConsumeItem(result.PurchaseToken);
    }
}
