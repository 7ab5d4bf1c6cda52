using GalmeLia.Stock.Markets;

namespace GalmeLia.Stock.Discovery;

/// One navigation entry — a sport / competition / event row. Only the discovery call that
/// produces the row fills the fields it knows about; the rest stay null.
public sealed class StockNode
{
    public required string Id { get; init; }
    public required string Name { get; init; }
    /// <summary>
    /// Level, HasChildren and InPlay fall back to Type and false when the producing call does not
    /// set them, so an unset row reads as a childless, not-in-play type row.
    /// </summary>
    public StockNodeLevel Level { get; init; }
    public bool HasChildren { get; init; }
    public string? ParentId { get; init; }
    public long? StartAt { get; init; }
    public bool InPlay { get; init; }
    public int? ChildCount { get; init; }
    public decimal? Volume { get; init; }
    public string? Country { get; init; }
    public string? LogoUrl { get; init; }

    /// A series-level market state (live / upcoming / …) when the backend rolls one up.
    public StockMarketState? State { get; init; }

    /// The core market a feed placed directly on a node, when it has one.
    public StockMarket? Market { get; init; }
}
