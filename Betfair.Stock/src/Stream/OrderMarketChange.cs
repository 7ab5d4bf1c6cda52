namespace Betfair.Stock.Stream;

/// <summary>Order changes for one market on the order stream.</summary>
public sealed class OrderMarketChange
{
    public string? Id { get; set; }

    /// <summary>
    /// Closed and FullImage are nullable; absent is not the same as false.
    /// </summary>
    public bool? Closed { get; set; }

    public bool? FullImage { get; set; }

    public List<OrderRunnerChange>? Orc { get; set; }
}
