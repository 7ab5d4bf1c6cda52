using GalmeLia.Stock;
using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Account;

/// One fill, as the account records it.
public class StockTrade
{
    public required string TradeId { get; init; }

    /// <summary>
    /// Null when the fill cannot be tied to an order.
    /// </summary>
    public string? OrderId { get; init; }

    public required string MarketId { get; init; }

    public string? RunnerId { get; init; }

    public string? MarketName { get; init; }

    public string? EventName { get; init; }

    public string? OutcomeTitle { get; init; }

    public string? IconUrl { get; init; }

    public StockSide Side { get; init; }

    public decimal Price { get; init; }

    public decimal Size { get; init; }

    /// <summary>
    /// Size and Shares are kept apart, so neither is assumed to follow from the other and Price.
    /// </summary>
    public decimal Shares { get; init; }

    /// When FeeKnown is false this is zero because it could not be worked out, not because nothing was charged.
    public decimal Fee { get; init; }

    /// <summary>
    /// True when this fill was on the resting side of the match.
    /// </summary>
    public bool IsMaker { get; init; }

    public DateTimeOffset? MatchedAt { get; init; }

    /// Tells a zero fee apart from a fee that could not be worked out.
    public bool FeeKnown { get; init; } = true;
}
