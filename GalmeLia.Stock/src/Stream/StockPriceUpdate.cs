using GalmeLia.Stock.Markets;

namespace GalmeLia.Stock.Stream;

/// <summary>
/// One price update for a market: its status flags plus the price levels,
/// traded volumes and public trades it carries.
/// </summary>
public sealed record StockPriceUpdate {
    public required string MarketId { get; init; }
    public long? StockTime { get; init; }
    public required long ReceivedTime { get; init; }
    public bool IsSnapshot { get; init; }
    public StockMarketState? State { get; init; }
    public bool? InPlay { get; init; }
    public int? BetDelay { get; init; }
    /// <summary>
    /// Defaults to empty, so readers can iterate all three lists without a null check unless a
    /// caller sets null explicitly.
    /// </summary>
    public IReadOnlyList<StockPriceLevel> Levels { get; init; } = [];
    public IReadOnlyList<StockTradedLevel> Trades { get; init; } = [];
    public IReadOnlyList<StockPublicTrade> PublicTrades { get; init; } = [];
}
