/*
 * One page of rows from IStock.GetNodesAsync, plus an optional next-page token.
 */
namespace GalmeLia.Stock.Discovery;

public sealed class StockNodePage
{
    public required IReadOnlyList<StockNode> Nodes { get; init; }
    public string? NextPageToken { get; init; }
}
