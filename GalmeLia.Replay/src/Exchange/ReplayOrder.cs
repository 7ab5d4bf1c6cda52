using GalmeLia.Stock.Orders;

namespace GalmeLia.Replay.Exchange;

/// <summary>
/// An order at the replay's simulated exchange: its placement, when it takes
/// part, and how much of it matched or was cancelled.
/// </summary>
public sealed class ReplayOrder
{
    public required string Id { get; init; }

    public required string MarketId { get; init; }

    public required string RunnerId { get; init; }

    public required StockSide Side { get; init; }

    public required decimal Price { get; init; }

    public required decimal Size { get; init; }

    /// <summary>
    /// Micros the order entered the venue at.
    /// </summary>
    public required long PlacedMicros { get; init; }

    /// <summary>
    /// Micros the order takes part from: PlacedMicros plus the modelled
    /// request latency.
    /// </summary>
    public required long ActiveMicros { get; init; }

    /// <summary>
    /// Whether the part of the order that does not match at once is cancelled
    /// rather than rested.
    /// </summary>
    public bool CancelUnmatched { get; init; }

    public bool IsActive { get; set; }

    public StockOrderStatus Status { get; set; } = StockOrderStatus.Placed;

    /// <summary>
    /// The order has been decided but not yet filled against the book.
    /// </summary>
    public bool AwaitsBook { get; set; }

    /// <summary>
    /// The order was seen crossing the book it rested on.
    /// </summary>
    public bool Crossed { get; set; }

    /// <summary>
    /// Example: 2 matched at 3.0 and then 6 at 2.0 gives Matched 8 and MatchedValue 18, so the
    /// average is 2.25. Averaging the two prices would give 2.5.
    /// </summary>
    public decimal Matched { get; set; }

    /// <summary>
    /// The stake-weighted sum of the fill prices, so the average price is the
    /// placed average and not an average of averages.
    /// </summary>
    public decimal MatchedValue { get; set; }

    public decimal Cancelled { get; set; }

    /// <summary>
    /// Cancelled stake reduces Remaining just as matched stake does.
    /// </summary>
    public decimal Remaining => Size - Matched - Cancelled;

    /// <summary>
    /// Only Placed counts as live. Takes and FilledBy differ at the limit: a back at 2.0 takes a
    /// book quote of 2.0, but a print fills it only above 2.0, say at 2.02.
    /// </summary>
    public bool IsLive => Status == StockOrderStatus.Placed;

    /// <summary>
    /// Whether this order's price crosses a book price: an at-or-better
    /// quote - including one at exactly its own price.
    /// </summary>
    public bool Takes(decimal bookPrice)
        => Side == StockSide.Back ? bookPrice >= Price : bookPrice <= Price;

    /// <summary>
    /// The average price of the fills it has taken, where it has taken any.
    /// </summary>
    public decimal? AvgPrice => Matched > 0 ? MatchedValue / Matched : null;

    /// <summary>
    /// Whether an actual print fills it at its own price: a trade through the
    /// limit, never one touching it.
    /// </summary>
    public bool FilledBy(decimal printPrice)
        => Side == StockSide.Back ? printPrice > Price : printPrice < Price;
}
