/*
 * Connects the stock holder's price and order events, a per-market state poll and optional score
 * events to InstrumentManager, which passes them on per market. The constructor subscribes every
 * handler at once, so updates can arrive before a market is watched; InstrumentManager drops those
 * for markets it does not hold. WatchAsync starts the poll before the stream subscription, and
 * Dispose detaches the handlers and stops every poll.
 */
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Scores;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Everything that comes in about a market: its price and order updates out of the
/// stock holder, its state off a poll of its own.
/// </summary>
internal sealed class MarketFeed : IDisposable
{
    private readonly IStock _stock;
    private readonly StockMarketManager _held;
    private readonly InstrumentManager _markets;
    private readonly MarketStatePoller _state;
    /// <summary>
    /// Null when the runtime has no score source; each use checks it first.
    /// </summary>
    private readonly IEngineScores? _scores;
    private readonly ILogger _logger;

    public MarketFeed(IStock stock, InstrumentManager markets, EngineRuntime runtime, ILogger logger)
    {
        _stock = stock;
        _held = runtime.Markets;
        _markets = markets;
        _logger = logger;
        _state = new MarketStatePoller(stock, runtime, logger);
        _scores = runtime.Scores;

        _state.Changed += OnMarketState;
        _held.PriceChanged += OnPriceChanged;
        _held.OrderChanged += OnOrderChanged;

        if (_scores is not null)
        {
            _scores.Changed += OnScoreUpdated;
        }
    }

    /// <summary>
    /// Asks the stream for what <paramref name="market"/> needs, and starts its
    /// state poll.
    /// </summary>
    public async Task WatchAsync(StockMarket market, CancellationToken ct)
    {
        // The poll starts first, so the market's state is still read when the subscription below
        // throws.
        _state.Watch(market);

        try
        {
            await _stock.SubscribeMarketsAsync([market.Id], ct).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            // The poll carries the state meanwhile.
            _logger.LogWarning(e, "[Engine] Market {MarketId} subscription failed", market.Id);
        }
    }

    public void Unwatch(String marketId)
    {
        // Only the state poll is stopped, and the stream subscription is left as it is. The poller
        // counts watches, so a market's poll ends only once each WatchAsync for it has a matching
        // Unwatch.
        _state.Unwatch(marketId);
    }

    public void Dispose()
    {
        _held.PriceChanged -= OnPriceChanged;
        _held.OrderChanged -= OnOrderChanged;

        if (_scores is not null)
        {
            _scores.Changed -= OnScoreUpdated;
        }

        _state.Changed -= OnMarketState;
        // Stops all polls at once, however many watches each market had.
        _state.Clear();
    }

    private void OnMarketState(StockMarket market)
    {
        _markets.OnMarketUpdated(market);
    }

    /// <summary>
    /// InstrumentManager finds the instrument by the update's own MarketId, so the market argument
    /// is not used.
    /// </summary>
    private void OnPriceChanged(StockMarket market, StockPriceUpdate update)
    {
        _markets.OnPriceUpdated(update);
    }

    private void OnOrderChanged(StockMarket market, StockOrder order)
    {
        _markets.OnOrderUpdated(order);
    }

    private void OnScoreUpdated(EngineScore score)
    {
        _markets.OnScoreUpdated(score);
    }
}
