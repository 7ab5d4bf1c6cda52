namespace GalmeLia.Stock.Orders;

/// Optional order parameters a book adds or removes. The orchestrator asks the feed rather
/// than branching on <see cref="StockType"/>.
public enum StockOrderCapability
{
    /// <summary>
    /// Each member is checked per feed through IStock.Supports(StockOrderCapability).
    /// </summary>
    Stake,
    Fee,
    FeePercent,
    Cash,

    /// Whether <see cref="StockOrderRequest.NetPrice"/> overrides the computed net price.
    NetPrice,

    /// Whether <see cref="StockOrderRequest.CancelUnmatched"/> is honoured.
    CancelUnmatched,
}
