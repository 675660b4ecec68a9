/*
 * Sends billing requests to native functions compiled into the iOS app and parses the answers with
 * an Android payment object. VallarixPayment creates this class in Awake and calls Initialize at
 * once. Later it passes each JSON string its receivers get to one of the three Parse methods here.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Each extern must match a function of the same name linked into the iOS build; the native side
/// answers in the same JSON as the Android one, so the parsers are shared.
/// </summary>
public partial class VallarixPayment_iOS {
	[DllImport("__Internal")]
	private static extern void _PaymentInitialize();

	[DllImport("__Internal")]
	private static extern void _PaymentBindService();

	[DllImport("__Internal")]
	private static extern void _PaymentUnbindService();

	/// <summary>
	/// A string array reaches native code as a bare pointer to strings, so its length goes along as
	/// count.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _PaymentGetItemList(string[] items, int count);

	[DllImport("__Internal")]
	private static extern void _PaymentPurchaseItem(string item, string developerPayload);

	[DllImport("__Internal")]
	private static extern void _PaymentConsumeItem(string token);

	[DllImport("__Internal")]
	private static extern void _PaymentGetPurchasedItems();

	/// <summary>
	/// Used only for its Parse methods; no request goes through it from here.
	/// </summary>
	private readonly VallarixPayment_Android _parser = new VallarixPayment_Android();

	public void Initialize() {
		_PaymentInitialize();
	}

	public void BindService() {
		_PaymentBindService();
	}

	public void UnbindService() {
		_PaymentUnbindService();
	}

	public void GetItemList(string[] items) {
		// A null array throws on items.Length before anything reaches native code.
		_PaymentGetItemList(items, items.Length);
	}

	public void PurchaseItem(string item, string developerPayload) {
		_PaymentPurchaseItem(item, developerPayload);
	}

	public void ConsumeItem(string token) {
		_PaymentConsumeItem(token);
	}

	public void GetPurchasedItems() {
		_PaymentGetPurchasedItems();
	}

	public List<VallarixPaymentItem> ParseItemList(string itemsJson) {
		return _parser.ParseItemList(itemsJson);
	}

	public VallarixPaymentPurchaseResult ParsePurchaseData(string purchaseData) {
		return _parser.ParsePurchaseData(purchaseData);
	}

	public List<VallarixPaymentPurchaseResult> ParsePurchaseDataList(string purchaseData) {
		return _parser.ParsePurchaseDataList(purchaseData);
	}
}
