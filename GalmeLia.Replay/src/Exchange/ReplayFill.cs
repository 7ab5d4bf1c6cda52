using GalmeLia.Stock.Orders;

namespace GalmeLia.Replay.Exchange;

/// <summary>
/// A trade the replay's simulated exchange made, kept as typed fields.
/// </summary>
public sealed record ReplayFill(
    string TradeId,
    string OrderId,
    long Micros,
    string RunnerId,
    StockSide Side,
    decimal Price,
    decimal Size,
    decimal Fee,
    bool IsMaker)
{
    /// <summary>
    /// What the fill pays out if its runner wins: the size times the price.
    /// </summary>
    public decimal Shares => Size * Price;

    /// <summary>
    /// The profit the fill settled for, given whether its runner won: a back
    /// pays its size and takes the shares when its runner wins; a lay takes
    /// the size and owes the shares when its runner wins. The fee is paid
    /// whichever way the fill settled.
    /// </summary>
    public decimal Pnl(bool runnerWon)
    {
        // Example: size 10 at 2.5 with fee 0.1. A back settles at 14.9 if the runner wins and
        // -10.1 if not. A lay settles at -15.1 if it wins and 9.9 if not.
        var won = runnerWon ? Shares : 0m;

        return Side == StockSide.Back
            ? won - Size - Fee
            : Size - won - Fee;
    }
}
