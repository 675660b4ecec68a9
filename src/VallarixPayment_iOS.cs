public partial class VallarixPayment_iOS : IVallarixPayment {
}
