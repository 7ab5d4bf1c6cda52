using GalmeLia.Stock.Markets;

namespace BetSx.Stock.Market;

/// <summary>
/// An SX match exchange market.
/// </summary>
public sealed class BetSxMarket(BetSxEvent stockEvent) : StockMarket(stockEvent)
{
    /// <summary>
    /// The human name of this market's type, for the market grouping's label.
    /// </summary>
    public string TypeName { get; init; } = string.Empty;

    /// <summary>
    /// The smallest step between the market's price levels.
    /// </summary>
    public decimal LadderStep { get; init; }

    /// <summary>
    /// The SX market type identifier.
    /// </summary>
    public int? MarketType { get; init; }

    /// <summary>
    /// The grouping order within an event's market list.
    /// </summary>
    public int TypeRank { get; init; }

    /// <summary>
    /// The handicap or total line, null on markets without one.
    /// </summary>
    public decimal? Line { get; init; }

    /// <summary>
    /// Whether SX flags this market as the main line.
    /// </summary>
    public bool MainLine { get; init; }
}
