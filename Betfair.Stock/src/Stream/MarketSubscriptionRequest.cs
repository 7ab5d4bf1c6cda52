namespace Betfair.Stock.Stream;

/// <summary>The market subscription request (op <c>marketSubscription</c>).</summary>
public sealed class MarketSubscriptionRequest
{
    /// <summary>
    /// Defaults to the op name; Id and both filters must be set at construction.
    /// </summary>
    public string Op { get; init; } = "marketSubscription";

    public required int Id { get; init; }

    /// <summary>Lets the server split large messages into segments.</summary>
    public bool SegmentationEnabled { get; init; } = true;

    public required StreamMarketFilter MarketFilter { get; init; }

    public required MarketDataFilter MarketDataFilter { get; init; }
}
