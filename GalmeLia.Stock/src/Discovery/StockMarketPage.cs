using GalmeLia.Stock.Markets;

namespace GalmeLia.Stock.Discovery;

/// <summary>
/// One page of markets plus the token to ask for the next; NextPageToken is null on the last page.
/// </summary>
public sealed class StockMarketPage
{
    public required IReadOnlyList<StockMarket> Markets { get; init; }
    public string? NextPageToken { get; init; }
}
