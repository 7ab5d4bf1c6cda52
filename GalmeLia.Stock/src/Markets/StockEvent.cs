/*
 * Groups markets under an event, keyed by market id behind a lock. Add keeps the first market with
 * a given id and returns false for a duplicate, and Markets returns a copied list.
 */
namespace GalmeLia.Stock.Markets;

public class StockEvent
{
    private readonly object _lock = new();
    private readonly Dictionary<string, StockMarket> _markets = new();

    public required string Id { get; init; }
    public string? Name { get; init; }
    public string? SportId { get; init; }
    public string? SportName { get; init; }
    public long? StartAt { get; init; }
    public string? GameId { get; init; }

    public IReadOnlyList<StockMarket> Markets
    {
        get { lock (_lock) return [.. _markets.Values]; }
    }

    public bool Add(StockMarket market)
    {
        lock (_lock) return _markets.TryAdd(market.Id, market);
    }

    public StockMarket? GetMarket(string marketId)
    {
        lock (_lock) return _markets.TryGetValue(marketId, out var m) ? m : null;
    }
}
