using Microsoft.Extensions.Logging;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Stream;
using GalmeLia.Engine.Runtime;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Subscribes markets on the exchange stream and routes their updates to the
/// instrument manager.
/// </summary>
internal sealed class MarketFeed : IDisposable
{
	readonly IStock _stock;
	readonly InstrumentManager _markets;
	readonly MarketStatePoller _state;
	readonly ILogger _logger;

	public MarketFeed(IStock stock, InstrumentManager markets, EngineRuntime runtime, ILogger logger)
	{
		_stock = stock;
		_markets = markets;
		_logger = logger;
		// The poller is created here and owned by this feed. Dispose clears it.
		_state = new MarketStatePoller(stock, runtime, logger);
		_state.Changed += OnMarketState;
		_stock.PriceUpdated += OnPriceUpdated;
		_stock.OrderUpdated += OnOrderUpdated;
	}

	/// <summary>
	/// Starts listening for a market.
	/// </summary>
	/// <param name="marketId">Exchange market id.</param>
	/// <param name="ct">Cancellation token.</param>
	/// <returns>Task that completes after subscribing.</returns>
	public async Task WatchAsync(string marketId, CancellationToken ct)
	{
		// State polling starts before the stream subscription, so state still reaches the market
		// if subscribing fails.
		_state.Watch(marketId);
		try
		{
			await _stock.SubscribeMarketsAsync([marketId], ct).ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			// A failed subscription is logged and not rethrown. The caller goes on with state
			// polling only.
			_logger.LogWarning(ex, "[Engine] Market {MarketId} subscription failed", marketId);
		}
	}

	/// <summary>
	/// Stops checking a market's state.
	/// </summary>
	/// <param name="marketId">Market to stop checking.</param>
	public void Unwatch(string marketId)
		=> _state.Unwatch(marketId);

	/// <summary>
	/// Removes event handlers.
	/// </summary>
	public void Dispose()
	{
		// Handlers are removed before the poller is cleared, so no late event reaches the
		// instrument manager during teardown.
		_stock.PriceUpdated -= OnPriceUpdated;
		_stock.OrderUpdated -= OnOrderUpdated;
		_state.Changed -= OnMarketState;
		_state.Clear();
	}

	/// <summary>
	/// Routes a market read.
	/// </summary>
	void OnMarketState(StockMarket market)
	{
		_markets.OnMarketUpdated(market);
	}

	void OnPriceUpdated(StockPriceUpdate update)
	{
		// Updates without a market id are dropped, since no market could be matched.
		if (update.MarketId.Length > 0)
			_markets.OnPriceUpdated(update);
	}

	void OnOrderUpdated(StockOrderUpdate order)
	{
		// An order update's market id may be null or empty. Either one is dropped here.
		if (!string.IsNullOrEmpty(order.MarketId))
			_markets.OnOrderUpdated(order);
	}
}
