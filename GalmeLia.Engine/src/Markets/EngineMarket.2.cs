using System.Collections.Concurrent;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Shared feed for one market.
/// </summary>
internal sealed class EngineMarket(StockMarket market)
{
	/// <summary>
	/// Keyed by listener id, so subscribing the same id again replaces the earlier listener.
	/// </summary>
	readonly ConcurrentDictionary<long, IMarketListener> _listeners = new();

	/// <summary>
	/// Book replay state by runner.
	/// </summary>
	readonly Dictionary<string, StockBook> _books = new(StringComparer.Ordinal);

	/// <summary>
	/// Main line already delivered, so only real changes reach the strategies.
	/// </summary>
	readonly Dictionary<string, EngineBookTop> _tops = new(StringComparer.Ordinal);

	readonly Lock _bookLock = new();

	/// <summary>Stored market row id.</summary>
	public long Id { get; set; }

	/// <summary>Current market record.</summary>
	public StockMarket Market { get; private set; } = market;

	/// <summary>Market id.</summary>
	public string MarketId => Market.Id;

	/// <summary>When the market went in-play.</summary>
	public DateTime? LiveAt { get; set; }

	/// <summary>No strategy is attached.</summary>
	public bool IsIdle => _listeners.IsEmpty;

	/// <summary>
	/// Subscribes a listener.
	/// </summary>
	/// <param name="listener">Listener to add.</param>
	public void Subscribe(IMarketListener listener)
		=> _listeners[listener.Id] = listener;

	/// <summary>
	/// Unsubscribes a listener.
	/// </summary>
	/// <param name="listener">Listener to remove.</param>
	public void Unsubscribe(IMarketListener listener)
		=> _listeners.TryRemove(listener.Id, out _);

	/// <summary>
	/// Sends a market update to listeners.
	/// </summary>
	/// <param name="market">Updated market.</param>
	public void OnMarketUpdated(StockMarket market)
	{
		// Market is replaced before listeners run, so a later ApplyBook falls back to the newest
		// in-play flag and state.
		Market = market;
		foreach (IMarketListener listener in _listeners.Values)
			listener.OnMarketUpdated(market);
	}

	/// <summary>
	/// Replays book levels into the local books and returns the main line wherever it
	/// changed. A snapshot rebuilds the book, so cleared levels are not reported
	/// individually.
	/// </summary>
	/// <param name="update">Exchange price update.</param>
	/// <returns>The runners whose main line changed, with its new state.</returns>
	public IReadOnlyList<(string RunnerId, EngineBookTop Top)> ApplyBook(StockPriceUpdate update)
	{
		List<(string, EngineBookTop)> changed = [];
		// ApplyBook may run on several threads, and the books and tops dictionaries are not
		// concurrent. Reading and updating both must happen under one lock.
		using (_bookLock.EnterScope())
		{
			if (update.IsSnapshot)
			{
				// Books are emptied but kept, so a runner missing from the snapshot still gets
				// refreshed and reports an empty line.
				foreach (StockBook kept in _books.Values)
					kept.Clear();
			}

			// Only runners the update or an earlier snapshot described can have moved.
			// On an incremental update that is the few it delivers; rebuilding the whole
			// market on every price apply would be needless work.
			HashSet<string> refresh = update.IsSnapshot
				? new HashSet<string>(_books.Keys, StringComparer.Ordinal)
				: new HashSet<string>(StringComparer.Ordinal);

			foreach (StockPriceLevel level in update.Levels)
			{
				if (!_books.TryGetValue(level.RunnerId, out StockBook? book))
				{
					book = new StockBook();
					_books[level.RunnerId] = book;
				}

				book.Set(level.Side, level.Price, level.Size);
				refresh.Add(level.RunnerId);
			}

			foreach (string runnerId in refresh)
			{
				StockBook book = _books[runnerId];
				// An empty side reports price 0 and the size stored at 0. A cleared runner
				// therefore gives a top of all zeros rather than being skipped.
				decimal backPrice = book.BestBack ?? 0m;
				decimal layPrice = book.BestLay ?? 0m;
				EngineBookTop top = new(
					backPrice,
					book.Size(StockSide.Back, backPrice),
					layPrice,
					book.Size(StockSide.Lay, layPrice),
					update.InPlay ?? Market.InPlay,
					(int)(update.State ?? Market.State));

				// Record equality compares every field, including in-play and state, so a state
				// change alone is still reported.
				if (_tops.TryGetValue(runnerId, out EngineBookTop previous) && previous == top)
					continue;

				_tops[runnerId] = top;
				changed.Add((runnerId, top));
			}
		}

		// The list is built inside the lock and returned after it, so callers never hold the lock.
		return changed;
	}

	/// <summary>
	/// Sends a price update to listeners.
	/// </summary>
	/// <param name="update">Market data update.</param>
	public void OnPriceUpdated(StockPriceUpdate update)
	{
		foreach (IMarketListener listener in _listeners.Values)
			listener.OnPriceUpdated(update);
	}

	/// <summary>
	/// Sends an order update to listeners.
	/// </summary>
	/// <param name="order">Order data update.</param>
	public void OnOrderUpdated(StockOrderUpdate order)
	{
		foreach (IMarketListener listener in _listeners.Values)
			listener.OnOrderUpdated(order);
	}
}
