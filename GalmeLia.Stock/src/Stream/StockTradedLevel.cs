namespace GalmeLia.Stock.Stream;

/// <summary>The volume traded on a runner at one price.</summary>
public sealed record StockTradedLevel {
    public required string RunnerId { get; init; }
    /// <summary>
    /// Price and Size are not required and are zero when unset.
    /// </summary>
    public decimal Price { get; init; }
    public decimal Size { get; init; }
}
