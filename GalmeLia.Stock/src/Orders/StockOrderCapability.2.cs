namespace GalmeLia.Stock.Orders;

/// What a stock can tell ahead of time about what a placement is going to do.
public enum StockOrderCapability
{
    /// The number passed to a placement is a stake.
    Stake,

    /// The quote's fee is a charge in units of the reserve.
    Fee,

    /// The quote's fee is a percentage.
    FeePercent,

    /// The reserve available for staking is cash.
    Cash,

    /// Prices are net of the fee.
    NetPrice
}
