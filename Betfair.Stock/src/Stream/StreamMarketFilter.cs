namespace Betfair.Stock.Stream;

/// <summary>Which markets the connection receives.</summary>
public sealed class StreamMarketFilter
{
    /// <summary>
    /// The only filter set; markets are chosen by id alone.
    /// </summary>
    public required List<string> MarketIds { get; init; }
}
