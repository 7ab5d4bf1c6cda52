namespace GalmeLia.Stock.Account;

/// Settle a market's winning side into the wallet (<c>IStock.RedeemAsync</c>).
/// Not supported and no-key are answers the UI can show, not errors.
public sealed class StockRedeem
{
    public required StockRedeemStatus Status { get; init; }
    public string? Error { get; init; }
    public string? TransactionHash { get; init; }

    /// <summary>
    /// Only Done counts as done; NothingToRedeem, NotSupported and NoKey read false here, just like
    /// Failed.
    /// </summary>
    public bool IsDone => Status == StockRedeemStatus.Done;

    /// A non-success answer without a tx hash.
    public static StockRedeem Of(StockRedeemStatus status, string? error = null) =>
        new() { Status = status, Error = error };
}
