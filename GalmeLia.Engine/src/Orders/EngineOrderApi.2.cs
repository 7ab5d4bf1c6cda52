using GalmeLia.Api;
using GalmeLia.Engine.Executors;
using GalmeLia.Stock;
using GalmeLia.Stock.Orders;

namespace GalmeLia.Engine.Orders;

/// <summary>Stock order calls from an executor.</summary>
public sealed class EngineOrderApi
{
	readonly IStock _stock;

	public EngineOrderApi(IStock stock)
	{
		_stock = stock;
	}

	/// <summary>Places an order at its price and size.</summary>
	public Task<StockOrder> PlaceAsync(EngineOrder order, CancellationToken ct)
	{
		EngineExecutor e = order.Executor;
		// The tagged reference and the keep-in-play flag come from the executor, not the order, so
		// every order from one executor carries the same reference.
		return _stock.PlaceOrderAsync(new StockOrderRequest
		{
			MarketId = e.MarketId,
			RunnerId = e.RunnerId,
			Side = e.Side,
			Price = order.Price,
			Size = order.Size,
			Reference = e.OrderRef,
			KeepInPlay = e.KeepInPlay
		}, ct);
	}

	/// <summary>
	/// Requests cancellation of an order.
	/// </summary>
	/// <param name="order">Order to cancel.</param>
	/// <param name="ct">Cancellation token.</param>
	/// <returns>Updated order record.</returns>
	public Task<StockOrder> CancelAsync(EngineOrder order, CancellationToken ct)
	{
		return _stock.CancelOrderAsync(order.BetId, ct);
	}

	/// <summary>The requested orders the exchange still holds, keyed by exchange id.</summary>
	public async Task<Dictionary<string, StockOrder>> CurrentOrdersAsync(HashSet<string> betIds, CancellationToken ct)
	{
		// One lookup per order.
		Dictionary<string, StockOrder> live = new(StringComparer.Ordinal);
		// An empty set makes no calls and returns an empty dictionary.
		foreach (string betId in betIds)
		{
			StockOrder? order = await _stock.GetOrderAsync(betId, ct).ConfigureAwait(false);
			// Only results with a non-empty exchange id count as held. A null result or a blank id
			// leaves that id out of the dictionary.
			if (order is        { BetId.Length: > 0 })
				live[betId] = order;
		}

		return live;
	}
}
