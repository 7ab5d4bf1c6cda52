using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Scores;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using System.Collections.Concurrent;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Shares one <see cref="EngineMarket"/> per market between its listeners, stores
/// the prices that moved, and gives <see cref="IMarketListener"/>s the updates they
/// need per market.
/// </summary>
internal sealed class InstrumentManager(IEngineStore store, StockType stock, EngineRuntime runtime,
    ILogger logger)
{
    private readonly ConcurrentDictionary<string, EngineMarket> _markets = new(StringComparer.Ordinal);

    // Orders a subscribe and the removal of an idle market, so neither lands between the other's steps.
    private readonly Lock _gate = new();

    public async Task<EngineMarket?> GetAsync(StockMarket market, CancellationToken ct)
    {
        if (_markets.TryGetValue(market.Id, out var existing))
        {
            return existing;
        }

        var instrument = new EngineMarket(market);

        // Without a row there is nothing to record its bets against, so a market is
        // only watched once its row is known.
        try
        {
            instrument.Id = await store.SaveMarketAsync(instrument.ToStored(stock), ct).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            logger.LogError(e, "[Engine] Market {MarketId} could not be stored", market.Id);

            return null;
        }

        // GetOrAdd returns whichever instance was added first, so racing callers all share one.
        return _markets.GetOrAdd(market.Id, instrument);
    }

    /// <summary>
    /// Subscribes the listener to the market's shared instrument. A Release may have removed the
    /// instrument since GetAsync handed it out, so it is held again first.
    /// </summary>
    public void Subscribe(EngineMarket instrument, IMarketListener listener)
    {
        lock (_gate)
        {
            _markets.GetOrAdd(instrument.MarketId, instrument).Subscribe(listener);
        }
    }

    public void Release(String marketId, IMarketListener listener)
    {
        if (!_markets.TryGetValue(marketId, out var instrument))
        {
            return;
        }

        lock (_gate)
        {
            instrument.Unsubscribe(listener);

            // Removed with its last listener; a later GetAsync creates and stores it again.
            if (instrument.IsIdle)
            {
                _markets.TryRemove(marketId, out _);
            }
        }
    }

    /// <summary>A market changed, through its quote, a snapshot, or a poll.</summary>
    public void OnMarketUpdated(StockMarket market)
    {
        if (!_markets.TryGetValue(market.Id, out var instrument))
        {
            return;
        }

        instrument.OnMarketUpdated(market);

        // Recorded once, the first time the market is seen in play.
        if (!market.InPlay || instrument.LiveAt.HasValue)
        {
            return;
        }

        // Entered before the save starts and left in the finally of SaveAsync, so every Enter has
        // exactly one Leave.
        instrument.LiveAt = runtime.UtcNow;
        runtime.Activity.Enter();

        // Not awaited, so the update path does not wait on the store; SaveAsync logs any failure.
        _ = SaveAsync(instrument);
    }

    /// <summary>A price update, whatever the stream put in it.</summary>
    public void OnPriceUpdated(StockPriceUpdate update)
    {
        if (!_markets.TryGetValue(update.MarketId, out var instrument))
        {
            return;
        }

        // One timestamp for every runner in this update, used as both publish and received time.
        var received = runtime.NowMilliseconds;

        // Only the prices that moved are stored, so the record does not grow with the
        // size of the stream.
        try
        {
            foreach (var (runnerId, top) in instrument.ApplyBook(update))
            {
                // Level 0 because only the best price on each side is kept.
                store.AddBook(new StoredBook
                {
                    StockMarketId = instrument.Id,
                    RunnerId = runnerId,
                    Level = 0,
                    BackPrice = top.BackPrice,
                    BackSize = top.BackSize,
                    LayPrice = top.LayPrice,
                    LaySize = top.LaySize,
                    InPlay = top.InPlay,
                    State = top.State,
                    TimePublish = received,
                    TimeReceived = received,
                });
            }
        }
        catch (Exception e)
        {
            logger.LogWarning(e, "[Engine] Price of {MarketId} could not be stored",
                instrument.MarketId);
        }

        // Listeners are told even when storing failed.
        instrument.OnPriceUpdated(update);
    }

    public void OnOrderUpdated(StockOrder order)
    {
        if (_markets.TryGetValue(order.MarketId, out var instrument))
        {
            instrument.OnOrderUpdated(order);
        }
    }

    public void OnScoreUpdated(EngineScore score)
    {
        if (_markets.TryGetValue(score.MarketId, out var instrument))
        {
            instrument.OnScoreUpdated(score);
        }
    }

    private async Task SaveAsync(EngineMarket instrument)
    {
        try
        {
            // Passes no token, so the save is not cut short with the caller.
            await store.SaveMarketAsync(instrument.ToStored(stock)).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            logger.LogWarning(e, "[Engine] Market {MarketId} live time could not be stored",
                instrument.MarketId);
        }
        finally
        {
            runtime.Activity.Leave();
        }
    }
}
