namespace GalmeLia.Stock.Discovery;

/// <summary>
/// What a browse asks for: the node to open (ParentId, a <see cref="StockNodeId"/>), a search text,
/// a start window, a page size and the token of the page to continue from. Unset fields do not
/// narrow the result.
/// </summary>
public sealed class StockMarketFilter
{
    public string? ParentId { get; init; }
    public string? Search { get; init; }
    public int Limit { get; init; }
    public bool InPlayOnly { get; init; }
    public DateTimeOffset? From { get; init; }
    public DateTimeOffset? To { get; init; }
    public StockNodeSort Sort { get; init; }
    /// <summary>Whether closed markets are listed too.</summary>
    public bool IncludeClosed { get; init; }
    public string? TypeId { get; init; }
    public string? EventId { get; init; }
    public string? PageToken { get; init; }
}
