using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using GalmeLia.Api;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Keeps the watched markets and routes exchange updates to them.
/// </summary>
internal sealed class InstrumentManager(IEngineStore store, StockType stock, EngineRuntime runtime, ILogger logger)
{
	readonly ConcurrentDictionary<string, EngineMarket> _markets = new(StringComparer.Ordinal);

	/// <summary>
	/// Returns the market feed, storing the market when it is first requested.
	/// </summary>
	/// <param name="market">Exchange description of the market.</param>
	/// <param name="ct">Cancellation token.</param>
	/// <returns>Managed market, or <see langword="null"/> when it could not be registered.</returns>
	public async Task<EngineMarket?> GetAsync(StockMarket market, CancellationToken ct)
	{
		// Fast path, so a market is stored only on its first request.
		if (_markets.TryGetValue(market.Id, out EngineMarket? existing))
			return existing;

		EngineMarket instrument = new(market);
		try
		{
			instrument.Id = await store.SaveMarketAsync(StorageMapping.ToStored(instrument, stock), ct).ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "[Engine] Market {MarketId} could not be stored", market.Id);
			// A failed store is not cached, so the next request tries again.
			return null;
		}

		// Two callers can both store the same market concurrently. GetOrAdd keeps whichever was
		// added first, and the other instance and its Id are discarded.
		return _markets.GetOrAdd(market.Id, instrument);
	}

	/// <summary>
	/// Detaches a listener and forgets the market once it is idle.
	/// </summary>
	/// <param name="marketId">Market to release.</param>
	/// <param name="listener">Listener that stopped.</param>
	public void Release(string marketId, IMarketListener listener)
	{
		if (!_markets.TryGetValue(marketId, out EngineMarket? instrument))
			return;

		instrument.Unsubscribe(listener);
		// Once its last listener leaves, the market is forgotten. A later GetAsync stores it again
		// and gets a fresh feed.
		if (instrument.IsIdle)
			_markets.TryRemove(marketId, out _);
	}

	/// <summary>
	/// Routes a market update to the market and its listeners.
	/// </summary>
	/// <param name="market">Exchange market.</param>
	public void OnMarketUpdated(StockMarket market)
	{
		if (!_markets.TryGetValue(market.Id, out EngineMarket? instrument))
			return;

		instrument.OnMarketUpdated(market);

		// The in-play time is set only once, on the first update that shows the market in play.
		if (!market.InPlay || instrument.LiveAt.HasValue)
			return;

		instrument.LiveAt = runtime.UtcNow;
		// Enter is paired with the Leave in SaveAsync's finally block, so pending saves are
		// counted until they finish.
		runtime.Activity.Enter();
		// This is not awaited, so the update path does not block on storage. SaveAsync catches its
		// own errors.
		_ = SaveAsync(instrument);
	}

	/// <summary>
	/// Routes a price update to the market's feed.
	/// </summary>
	/// <param name="update">Exchange price update.</param>
	public void OnPriceUpdated(StockPriceUpdate update)
	{
		if (!_markets.TryGetValue(update.MarketId, out EngineMarket? instrument))
			return;

		// One timestamp serves as both publish and receive time for every row from this update.
		long timeReceived = runtime.NowMilliseconds;
		try
		{
			// Stored for later analysis: the main line of every runner whose top changed.
			foreach ((string runnerId, EngineBookTop top) in instrument.ApplyBook(update))
			{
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
					TimePublish = timeReceived,
					TimeReceived = timeReceived
				});
			}
		}
		catch (Exception ex)
		{
			// A storage failure is only logged, and listeners still receive the update below.
			logger.LogWarning(ex, "[Engine] Price of {MarketId} could not be stored", instrument.MarketId);
		}

		instrument.OnPriceUpdated(update);
	}

	/// <summary>
	/// Routes an order update to the market's feed.
	/// </summary>
	/// <param name="order">Exchange order update.</param>
	public void OnOrderUpdated(StockOrderUpdate order)
	{
		// A null market id is looked up as an empty key, which matches no market.
		if (_markets.TryGetValue(order.MarketId ?? string.Empty, out EngineMarket? instrument))
			instrument.OnOrderUpdated(order);
	}

	/// <summary>
	/// Stores a changed market description.
	/// </summary>
	/// <param name="instrument">Market to store.</param>
	/// <returns>Persisting task.</returns>
	async Task SaveAsync(EngineMarket instrument)
	{
		try
		{
			await store.SaveMarketAsync(StorageMapping.ToStored(instrument, stock), CancellationToken.None).ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			logger.LogWarning(ex, "[Engine] Market {MarketId} live time could not be stored", instrument.MarketId);
		}
		finally
		{
			runtime.Activity.Leave();
		}
	}
}
