namespace GalmeLia.Stock.Account;

public enum StockRedeemStatus
{
    /// <summary>
    /// Done is member zero, so default(StockRedeemStatus) means success.
    /// </summary>
    Done,
    NotSupported,
    NoKey,
    NothingToRedeem,
    Failed,

    // Names the venues use for the statuses above.
    Redeemed = Done,
    Confirmed = Done,
    Unsupported = NotSupported,
    Kept = NotSupported,
    Missing = NoKey,
    NotLoggedIn = NoKey,
    NoPosition = NothingToRedeem,
    Rejected = Failed,
}
