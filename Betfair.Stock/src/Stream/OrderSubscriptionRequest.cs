namespace Betfair.Stock.Stream;

/// <summary>The order subscription request (op <c>orderSubscription</c>).</summary>
public sealed class OrderSubscriptionRequest
{
    public string Op { get; init; } = "orderSubscription";

    public required int Id { get; init; }

    /// <summary>Same segmentation switch as the market stream.</summary>
    public bool SegmentationEnabled { get; init; } = true;

    /// <summary>
    /// Defaults to a filter with every flag false unless one is given.
    /// </summary>
    public OrderFilter OrderFilter { get; init; } = new OrderFilter();
}
