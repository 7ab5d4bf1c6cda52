namespace Betfair.Stock.Stream;

/// <summary>Requested fields and ladder depth.</summary>
public sealed class MarketDataFilter
{
    public required List<string> Fields { get; init; }

    /// <summary>
    /// Ladder depth; null leaves it unset.
    /// </summary>
    public int? LadderLevels { get; init; }
}
