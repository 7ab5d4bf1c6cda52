namespace GalmeLia.Stock.Orders;

/// Where an order sits in its life.
public enum StockOrderStatus
{
    /// Request in flight.
    Pending,

    /// The order sits on the exchange, not yet matched.
    Live,

    /// <summary>
    /// Cancelled and Voided differ: Cancelled had no match, Voided had one that did not stand.
    /// </summary>
    Matched,

    /// Off the exchange before any match arrived.
    Cancelled,

    /// The order did not go through — refused by the exchange or a timeout. Nothing was traded.
    Failed,

    /// A match that did not stand.
    Voided,

    Draft,
}
