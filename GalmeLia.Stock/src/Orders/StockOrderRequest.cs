namespace GalmeLia.Stock.Orders;

/// <summary>
/// Only Side, Price and Size must be set; the rest default to null or false.
/// </summary>
public sealed class StockOrderRequest
{
    public required StockSide Side { get; init; }
    public required decimal Price { get; init; }
    public required decimal Size { get; init; }
    public string? CustomOrderId { get; init; }
    /// <summary>The market and runner, where the request is not placed through a runner.</summary>
    public string? MarketId { get; init; }
    public string? RunnerId { get; init; }
    /// <summary>The caller's reference for the order: the CustomOrderId by its other name.</summary>
    public string? Reference { get => CustomOrderId; init => CustomOrderId = value; }
    public bool KeepInPlay { get; init; }
    public bool CancelUnmatched { get; init; }
    public string? Replaces { get; init; }
}
