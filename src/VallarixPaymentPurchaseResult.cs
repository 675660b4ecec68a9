/// <summary>
/// Plain holder for one purchase, filled from purchase JSON by
/// VallarixPayment_Android.ParsePurchaseData.
/// </summary>
public class VallarixPaymentPurchaseResult {
    public string OrderId { get; set; }
    public string ProductId { get; set;}
    public string PurchaseToken { get; set;}
    public string DeveloperPayload { get; set; }
    public VallarixPaymentPurchaseStates PurchaseState { get; set;}
}
