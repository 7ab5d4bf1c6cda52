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
}
