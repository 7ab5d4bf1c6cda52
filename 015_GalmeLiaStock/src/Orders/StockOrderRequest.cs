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
    public bool KeepInPlay { get; init; }
    public bool CancelUnmatched { get; init; }
    public string? Replaces { get; init; }
}
