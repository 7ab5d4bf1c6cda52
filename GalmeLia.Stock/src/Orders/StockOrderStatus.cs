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

    /// Fully matched and then won at settlement.
    Won,

    /// Fully matched and then lost at settlement.
    Lost,

    /// Settled, the result not kept.
    Settled,

    /// A cancel request is out and not yet answered.
    Cancelling,

    /// Off the exchange for a reason the venue does not give.
    Inactive,

    // Names the venues and screens use for the states above.
    Sending = Pending,
    Sent = Pending,
    Submitted = Pending,
    Posting = Pending,
    Unconfirmed = Pending,
    Executable = Live,
    Open = Live,
    Placed = Live,
    Accepted = Live,
    Active = Live,
    WorkingOrder = Live,
    Unmatched = Live,
    Matching = Live,
    Replaced = Live,
    PartiallyMatched = Live,
    Partial = Live,
    PartiallyCancelled = Live,
    Traded = Live,
    Completed = Matched,
    Filled = Matched,
    Canceled = Cancelled,
    CancelledUnmatched = Cancelled,
    Lapsed = Cancelled,
    Expired = Cancelled,
    AcceptedExpired = Cancelled,
    Rejected = Failed,
    NotPlaced = Failed,
    Void = Voided,
    ExpiredVoided = Voided,
    New = Draft,
}
