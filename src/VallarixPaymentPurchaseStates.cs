/// <summary>
/// The purchaseState numbers of the store's purchase data.
/// </summary>
public enum VallarixPaymentPurchaseStates {
	Purchased = 0,
	Canceled = 1,
	Refunded = 2
}
