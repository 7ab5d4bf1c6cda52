namespace GalmeLia.Stock.Orders;

/// Why a match did not stand (<see cref="StockOrderStatus.Voided"/>). Only set when a site
/// reports it.
public enum StockRejectReason
{
    /// The counterparty did not confirm in time.
    Unconfirmed,

    /// Below the site's minimum stake.
    MinStake,

    /// The bet was refused as sent.
    Refused,

    /// No answer came, so whether the order stands is not known.
    Unknown,

    // Names the venues use for the reasons above.
    MinimumStake = MinStake,
    Rejected = Refused,
    Account = Refused,
    Venue = Refused,
    Other = Refused,
    DeniedByAccount = Refused,
    NoAnswer = Unknown,
    Connection = Unknown,
    None = Unknown,
}
