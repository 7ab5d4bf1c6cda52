namespace GalmeLia.Stock.Orders;

public enum StockOrderStatus
{
    /// A placement that has been sent and not yet answered. Not a resting state.
    Pending,

    Unmatched,

    PartiallyMatched,

    Matched,

    Cancelled,

    Failed,

    /// <summary>
    /// Won, Lost and Voided are settled outcomes that follow matching.
    /// </summary>
    Won,

    Lost,

    Voided
}
