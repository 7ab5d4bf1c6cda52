/*
 * Keeps one shared object per event id and per market id, so repeated reads and stream updates
 * land on the same instances. Lookups check the caches under one lock, fall back to IStock on a
 * miss, and register what comes back through GetOrAdd, which also adds a new market to its event.
 * Order history is read when a market is fetched and is not read again once loaded, though a
 * failed read lets a later fetch try again. Stream price, order and fill updates are applied only
 * to registered markets and re-raised as PriceChanged and OrderChanged. After the link comes back
 * up following a loss, live orders are re-read one by one.
 */
using Microsoft.Extensions.Logging;
using GalmeLia.Stock.Markets.Types;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Stock.Markets;

public sealed class StockMarketManager
{
  private readonly IStock _stock;
  private readonly ILogger _logger;
  /// <summary>
  /// Guards the two caches, _ordersLoaded and _linkLost; the market objects themselves are changed
  /// outside it.
  /// </summary>
  private readonly object _lock = new();
  private readonly Dictionary<string, StockEvent> _events = [];
  private readonly Dictionary<string, StockMarket> _markets = [];
  /// <summary>
  /// Holds market ids whose history has been read or is being read; an id is taken out again when
  /// the read fails, so a later fetch retries.
  /// </summary>
  private readonly HashSet<string> _ordersLoaded = [];
  /// <summary>
  /// Set by any link state other than Up and cleared by the next Up; it decides whether live orders
  /// are re-read.
  /// </summary>
  private bool _linkLost;

  public event Action<StockMarket, StockOrder>? OrderChanged;

  public event Action<StockMarket, StockPriceUpdate>? PriceChanged;

  public StockMarketManager(IStock stock, ILogger logger)
  {
    _stock = stock;
    _logger = logger;
    _stock.PriceUpdated += OnPriceUpdated;
    _stock.OrderUpdated += OnOrderUpdated;
    _stock.FillUpdated += OnFillUpdated;
    _stock.LinkChanged += OnLinkChanged;
  }

  /// <summary>
  /// The first object registered for an id wins: a later one with the same id is discarded and the
  /// cached one returned, so callers must use the return value.
  /// </summary>
  public StockEvent GetOrAdd(StockEvent stockEvent)
  {
    lock (_lock)
    {
      if (_events.TryGetValue(stockEvent.Id, out StockEvent? existing))
        return existing;
      _events[stockEvent.Id] = stockEvent;
      return stockEvent;
    }
  }

  public StockMarket GetOrAdd(StockMarket market)
  {
    lock (_lock)
    {
      if (_markets.TryGetValue(market.Id, out StockMarket? existing))
        return existing;
      _markets[market.Id] = market;
      // The market joins its event only on first registration, so a repeated GetOrAdd does not add
      // it twice.
      market.Event.Add(market);
      return market;
    }
  }

  public StockEvent? GetEvent(string eventId)
  {
    lock (_lock)
    {
      return _events.TryGetValue(eventId, out StockEvent? found) ? found : null;
    }
  }

  public StockMarket? GetMarket(string marketId)
  {
    lock (_lock)
    {
      return _markets.TryGetValue(marketId, out StockMarket? found) ? found : null;
    }
  }

  public async Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default)
  {
    StockEvent? cached = GetEvent(eventId);
    if (cached is not null)
      return cached;
    // Two callers that miss at once both read from IStock, and GetOrAdd hands the second one the
    // first caller's instance.
    StockEvent? read = await _stock.GetEventAsync(eventId, ct).ConfigureAwait(false);
    return read is null ? null : GetOrAdd(read);
  }

  public async Task<IReadOnlyList<StockMarket>> GetMarketsAsync(
    StockEvent stockEvent,
    CancellationToken ct = default)
  {
    // The market list is read from IStock on every call; markets already cached keep their
    // existing objects.
    StockEvent read = GetOrAdd(stockEvent);
    IReadOnlyList<StockMarket> markets = await _stock.GetEventMarketsAsync(read, ct).ConfigureAwait(false);
    List<StockMarket> result = [];
    foreach (StockMarket market in markets)
      result.Add(GetOrAdd(market));
    return result;
  }

  public async Task<StockMarket?> GetMarketAsync(
    StockEvent stockEvent,
    string marketId,
    CancellationToken ct = default)
  {
    // A market found in the cache still goes through LoadOrdersAsync, so markets registered by
    // GetMarketsAsync get their history on first fetch here.
    StockMarket? market = GetMarket(marketId);
    if (market == null)
    {
      StockEvent read = GetOrAdd(stockEvent);
      StockMarket? published = await _stock.GetMarketAsync(read, marketId, ct).ConfigureAwait(false);
      if (published == null)
        return null;
      market = GetOrAdd(published);
    }
    await LoadOrdersAsync(market, ct).ConfigureAwait(false);
    return market;
  }

  public async Task<StockMarket?> GetMarketAsync(
    string eventId,
    string marketId,
    CancellationToken ct = default)
  {
    StockEvent? stockEvent = await GetEventAsync(eventId, ct).ConfigureAwait(false);
    if (stockEvent == null)
      return null;
    return await GetMarketAsync(stockEvent, marketId, ct).ConfigureAwait(false);
  }

  public async Task<StockMarket?> GetMarketAsync(string marketId, CancellationToken ct = default)
  {
    // Unlike the overloads above, a cache hit returns at once without loading order history.
    StockMarket? cached = GetMarket(marketId);
    if (cached is not null)
      return cached;
    StockEvent? owner = await _stock.GetMarketEventAsync(marketId, ct).ConfigureAwait(false);
    // The owner event is registered first, so the nested overload finds it in the cache.
    return owner is null ? null : await GetMarketAsync(GetOrAdd(owner), marketId, ct).ConfigureAwait(false);
  }

  // Read once per market within a run.
  private async Task LoadOrdersAsync(StockMarket market, CancellationToken ct)
  {
    lock (_lock)
    {
      // Add returns false when the id is already present, so a second caller returns at once,
      // possibly before the first caller has finished restoring.
      if (!_ordersLoaded.Add(market.Id))
        return;
    }
    _logger.LogInformation("[SMM][LoadOrders] market {MarketId}: reading order history", market.Id);
    IReadOnlyList<StockOrderUpdate> orders;
    try
    {
      orders = await _stock.GetOrderHistoryAsync(market.Id, ct).ConfigureAwait(false);
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "[SMM][LoadOrders] market {MarketId}: order history not read", market.Id);
      lock (_lock)
      {
        // Removing the id lets the next fetch retry; the exception still reaches the caller.
        _ordersLoaded.Remove(market.Id);
      }
      throw;
    }
    OrderRestore(market, orders);
  }

  /// <summary>
  /// Reads history every time without touching _ordersLoaded; a failed read leaves the market as it
  /// was.
  /// </summary>
  public async Task ReloadOrdersAsync(StockMarket market, CancellationToken ct = default)
  {
    _logger.LogInformation("[SMM][ReloadOrders] market {MarketId}: reading order history", market.Id);
    IReadOnlyList<StockOrderUpdate> orders;
    try
    {
      orders = await _stock.GetOrderHistoryAsync(market.Id, ct).ConfigureAwait(false);
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "[SMM][ReloadOrders] market {MarketId}: order history not read", market.Id);
      throw;
    }
    OrderRestore(market, orders);
  }

  private void OrderRestore(StockMarket market, IReadOnlyList<StockOrderUpdate> orders)
  {
    int trades = 0;
    foreach (StockOrderUpdate reading in orders)
    {
      trades += reading.Trades.Count;
      // A runner the market lacks is only logged; the whole history still goes to
      // market.OrderRestore.
      if (market.Runner(reading.RunnerId) == null)
        _logger.LogWarning("[SMM][OrderRestore] market {MarketId}: order {OrderId} names runner {RunnerId} the market does not have",
          market.Id, reading.OrderId, reading.RunnerId);
    }
    _logger.LogInformation("[SMM][OrderRestore] market {MarketId}: {Orders} orders, {Trades} trades",
      market.Id, orders.Count, trades);
    market.OrderRestore(orders);
    // One notification per history entry, so an order with several entries is reported several
    // times.
    foreach (StockOrderUpdate reading in orders)
      Changed(market, reading.RunnerId, reading.OrderId);
  }

  public void OrderUpdate(StockOrderUpdate update)
  {
    StockMarket? market = GetMarket(update.MarketId);
    if (market == null)
      return;
    // Snapshots before and after limit logging to real changes; matched going from 0 to 4 on size
    // 10 turns "r1:…/0/10" into "r1:…/4/10".
    string held = Held(market, update.OrderId);
    market.OrderUpdate(update);
    string result = Held(market, update.OrderId);
    if (held != result)
      _logger.LogInformation("[SMM][OrderUpdate] {OrderId} {Side} {Status} size={Size}: {Held} -> {Result}",
        update.OrderId, update.Side, update.Status, update.Size, held, result);
    // Raised even when the snapshot did not change.
    Changed(market, update.RunnerId, update.OrderId);
  }

  private void OnPriceUpdated(StockPriceUpdate update)
  {
    PriceUpdate(update);
  }

  // A price reading for a market not registered is dropped here.
  public void PriceUpdate(StockPriceUpdate update)
  {
    StockMarket? market = GetMarket(update.MarketId);
    if (market == null)
      return;
    market.PriceUpdate(update);
    // Raised after the market has applied the update, outside the lock.
    PriceChanged?.Invoke(market, update);
  }

  private void OnOrderUpdated(StockOrderUpdate update)
  {
    OrderUpdate(update);
  }

  private void OnFillUpdated(StockFillUpdate update)
  {
    StockMarket? market = GetMarket(update.MarketId);
    if (market == null)
      return;
    // Same before-and-after logging as OrderUpdate, for a single trade.
    string held = Held(market, update.OrderId);
    market.FillUpdate(update);
    string result = Held(market, update.OrderId);
    if (held != result)
      _logger.LogInformation("[SMM][FillUpdate] {OrderId} trade {TradeId} size={Size}: {Held} -> {Result}",
        update.OrderId, update.Trade.TradeId, update.Trade.Size, held, result);
    Changed(market, update.RunnerId, update.OrderId);
  }

  /// <summary>
  /// Builds one "runner:Status/Matched/Size" entry per runner holding the order, joined by spaces,
  /// or "none" when no runner holds it.
  /// </summary>
  private static string Held(StockMarket market, string orderId)
  {
    List<string> readings = [];
    foreach (StockRunner runner in market.Runners)
    {
      StockOrder? order = runner.Order(orderId);
      if (order != null)
        readings.Add($"{runner.Id}:{order.Status}/{order.Matched}/{order.Size}");
    }
    return readings.Count == 0 ? "none" : string.Join(" ", readings);
  }

  private void OnLinkChanged(StockLink link)
  {
    if (link != StockLink.Up)
    {
      lock (_lock)
      {
        _linkLost = true;
      }
      return;
    }
    bool lost;
    lock (_lock)
    {
      // The flag is read and cleared under one lock, so two Up notifications in a row start only
      // one re-read.
      lost = _linkLost;
      _linkLost = false;
    }
    if (lost)
      _ = RereadLiveOrdersAsync();
  }

  private async Task RereadLiveOrdersAsync()
  {
    List<StockMarket> markets;
    lock (_lock)
    {
      // Copying the markets lets the loop await without holding the lock.
      markets = new List<StockMarket>(_markets.Values);
    }
    // Keeps an order id that appears on several runners or markets from being read twice.
    HashSet<string> read = new();
    foreach (StockMarket market in markets)
      foreach (StockRunner runner in market.Runners)
        foreach (StockOrder order in runner.Orders)
        {
          if (!order.Status.IsLive() || !read.Add(order.OrderId))
            continue;
          StockOrderUpdate? reading;
          try
          {
            // No cancellation token is passed; a failure skips just this order.
            reading = await _stock.GetOrderAsync(order.OrderId).ConfigureAwait(false);
          }
          catch (Exception)
          {
            continue;
          }
          if (reading != null)
            OrderUpdate(reading);
        }
  }

  private void Changed(StockMarket market, string runnerId, string orderId)
  {
    // No event is raised when either the runner or the order is missing.
    StockOrder? order = market.Runner(runnerId)?.Order(orderId);
    if (order != null)
      OrderChanged?.Invoke(market, order);
  }
}
