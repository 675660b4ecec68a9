using System.Collections.Generic;

/// <summary>
/// One platform billing backend: the calls to the store and the parsers of its JSON replies.
/// </summary>
public interface IVallarixPayment {
	void Initialize();
	void BindService();
	void UnbindService();
	void GetItemList(string[] items);
	void PurchaseItem(string item, string developerPayload);
	void ConsumeItem(string token);
	void GetPurchasedItems();
	List<VallarixPaymentItem> ParseItemList(string itemsJson);
	VallarixPaymentPurchaseResult ParsePurchaseData(string purchaseData);
	List<VallarixPaymentPurchaseResult> ParsePurchaseDataList(string purchaseData);
}
