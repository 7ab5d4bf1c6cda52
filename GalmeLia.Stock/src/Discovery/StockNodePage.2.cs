using GalmeLia.Stock;

namespace GalmeLia.Stock.Discovery;

/// A page of nodes plus the cursor for the next one.
public sealed class StockNodePage
{
    public required IReadOnlyList<StockNode> Nodes { get; init; }

    /// <summary>
    /// Null when there is no further page to fetch.
    /// </summary>
    public string? NextPageToken { get; init; }
}
