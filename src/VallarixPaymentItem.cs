/// <summary>
/// Plain holder for one product, filled by VallarixPayment_Android.ParseItemList.
/// </summary>
public class VallarixPaymentItem {
    public string ProductId { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string Price { get; set; }
    public string CurrencyCode { get; set; }
}
