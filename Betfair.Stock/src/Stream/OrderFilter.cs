namespace Betfair.Stock.Stream;

/// <summary>Visibility flags for the order stream.</summary>
public sealed class OrderFilter
{
    /// <summary>
    /// False by default, as in the filter the order subscription creates.
    /// </summary>
    public bool IncludeOverallPosition { get; init; }
}
