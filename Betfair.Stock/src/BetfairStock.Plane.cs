using Betfair.Net.Api;
using Betfair.Stock.Discovery;
using Betfair.Stock.Orders;
using GalmeLia.Net.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock;

/// <summary>
/// What the plane's <see cref="IStock"/> asks of a venue beyond the Betfair surface: events as
/// <see cref="StockEvent"/>, markets under a given event, orders placed on a
/// <see cref="StockRunner"/>, and order reads in the <see cref="StockOrderUpdate"/> shape.
/// </summary>
public sealed partial class BetfairStock
{
    public StockType Type => StockType.Betfair;

    /// <summary>
    /// Betfair reports an order's fills on its order updates (their Trades), so nothing is raised
    /// here.
    /// </summary>
    event Action<StockFillUpdate>? IStock.FillUpdated { add { } remove { } }

    /// <summary>
    /// The events of the filter's sport (every sport when none is named), in the filter's window;
    /// with no window, today in UTC, as the tree has it.
    /// </summary>
    public async Task<StockEventPage> GetEventsAsync(StockMarketFilter filter, CancellationToken ct = default)
    {
        BetfairBrowse browse = new(filter.InPlayOnly ? true : null, null,
            filter.From ?? new DateTimeOffset(DateTimeOffset.UtcNow.Date, TimeSpan.Zero), filter.To ?? new DateTimeOffset(DateTimeOffset.UtcNow.Date.AddDays(1), TimeSpan.Zero));
        IEnumerable<string> sports = filter.TypeId is { } sport
            ? [sport]
            : (await GetSportsAsync(browse, ct)).Select(s => s.Id);
        List<StockEvent> events = [];
        foreach (string id in sports)
            events.AddRange((await GetEventsAsync(id, browse, ct)).Select(e => new StockEvent
            {
                Id = e.Id,
                GameId = e.Id,
                Name = e.Name,
                SportId = id,
                StartAt = e.OpenDate?.ToUnixTimeMilliseconds(),
            }));
        return new StockEventPage { Events = events };
    }

    /// <summary>One event, read off the catalogue of one of its markets; null when it has none.</summary>
    public async Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default)
    {
        ApiResponse<List<MarketCatalogue>> result = await _rest!.ListMarketCatalogueAsync(
            new MarketFilter { EventIds = [eventId] }, ["EVENT", "EVENT_TYPE", "MARKET_START_TIME"], maxResults: 1, ct: ct);
        MarketCatalogue? market = result.IsSuccess ? result.Data?.FirstOrDefault(m => m.MarketId is not null) : null;
        return market is null ? null : ToStockMarket(market).Event;
    }

    /// <summary>Every market of the event, first to start first, each attached to the event given.</summary>
    public async Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default)
    {
        ApiResponse<List<MarketCatalogue>> result = await _rest!.ListMarketCatalogueAsync(
            new MarketFilter { EventIds = [stockEvent.Id] },
            ["EVENT", "EVENT_TYPE", "MARKET_START_TIME", "MARKET_DESCRIPTION", "RUNNER_DESCRIPTION"],
            "FIRST_TO_START", CatalogueLimit, ct);
        Throw(result.IsSuccess, result.Error);
        return (result.Data ?? []).Where(m => m.MarketId is not null).Select(m =>
        {
            StockMarket market = ToStockMarket(m);
            market.Attach(stockEvent);
            return market;
        }).ToList();
    }

    public async Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default)
    {
        StockMarket? market = await GetMarketAsync(marketId, ct);
        market?.Attach(stockEvent);
        return market;
    }

    public override async Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default)
        => (await GetMarketAsync(marketId, ct))?.Event;

    /// <summary>The order on the runner given; market and runner come from it unless the request names them.</summary>
    public Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default)
        => PlaceOrderAsync(new StockOrderRequest
        {
            Side = request.Side,
            Price = request.Price,
            Size = request.Size,
            CustomOrderId = request.CustomOrderId,
            MarketId = request.MarketId ?? runner.Market.Id,
            RunnerId = request.RunnerId ?? runner.Id,
            KeepInPlay = request.KeepInPlay,
            CancelUnmatched = request.CancelUnmatched,
            Replaces = request.Replaces,
        }, ct);

    /// <summary>Null for a bet Betfair does not list, where <see cref="GetOrderAsync"/> throws.</summary>
    Task<StockOrderUpdate?> IStock.GetOrderAsync(string orderId, CancellationToken ct) => FindOrderAsync(orderId, ct);

    /// <summary>The market's bets that are no longer open: matched, cancelled, lapsed or voided.</summary>
    public async Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default)
        => (await CurrentOrdersAsync("EXECUTION_COMPLETE", [marketId], ct)).Select(BetfairOrderMap.ToOrder).ToList();

    /// <summary>A fill as the plane's trade update; one with no time of its own counts as now.</summary>
    private static StockTradeUpdate Trade(StockOrderTrade fill, StockSide side) => new()
    {
        TradeId = fill.TradeId,
        Side = fill.Side ?? side,
        Price = fill.Price,
        Size = fill.Size,
        MatchedAt = (fill.MatchedAt ?? DateTimeOffset.UtcNow).ToUnixTimeMilliseconds(),
    };
}
