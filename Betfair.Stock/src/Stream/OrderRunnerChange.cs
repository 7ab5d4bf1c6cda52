namespace Betfair.Stock.Stream;

/// <summary>Order changes for one runner, inside the enclosing <see cref="OrderMarketChange"/>.</summary>
public sealed class OrderRunnerChange
{
    public long Id { get; set; }

    /// <summary>Handicap (asian handicap markets only; absent for the vast majority).</summary>
    public decimal? Hc { get; set; }

    /// <summary>True when this runner carries the full filtered order array, not a delta.</summary>
    public bool? FullImage { get; set; }

    /// <summary>
    /// Uo is null when absent, so null and an empty list are distinct.
    /// </summary>
    public List<UnmatchedOrder>? Uo { get; set; }
}
