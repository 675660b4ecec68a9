public partial class VallarixGameCenter_iOS : IVallarixGameCenter {
}
