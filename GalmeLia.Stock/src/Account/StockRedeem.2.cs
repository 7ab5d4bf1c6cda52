using GalmeLia.Stock;

namespace GalmeLia.Stock.Account;

/// Why a redemption went the way it did, so a reply can say what happened rather than a code.
public enum StockRedeemStatus
{
    /// <summary>
    /// The only status for which IsDone is true.
    /// </summary>
    Done,

    /// This exchange has nothing to claim.
    NotSupported,

    /// The adapter was not loaded with a key able to sign.
    NoKey,

    /// Nothing on the account is redeemable. A clean result, not an error.
    NothingToRedeem,

    /// <summary>
    /// Error carries the reason for this status only.
    /// </summary>
    Failed,
}

/// The outcome of asking an exchange to claim what its settled markets owe.
public sealed class StockRedeem
{
    public required StockRedeemStatus Status { get; init; }

    /// Why it failed, when Status is Failed.
    public string? Error { get; init; }

    /// The transaction hash, when there is one.
    public string? TransactionHash { get; init; }

    public bool IsDone => Status == StockRedeemStatus.Done;

    /// <summary>
    /// Builds a result without a transaction hash; set that separately when the claim produced one.
    /// </summary>
    public static StockRedeem Of(StockRedeemStatus status, string? error = null)
        => new() { Status = status, Error = error };
}
