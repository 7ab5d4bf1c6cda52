/*
 * Reads and changes the wallet's own state over REST: balances, placing, cancelling and reading
 * orders, open orders, positions and trade history, each turned into the neutral Stock types.
 * Every request is scoped to the wallet id given to Wire. List calls return an envelope that
 * carries related markets, events, event groups and subcategories, and Names and Sports turn these
 * into per-market lookups so each order or trade row gets market, event and sport names without
 * extra requests. Positions instead fetch one market envelope per market, in parallel. On failure,
 * balances come back empty, single-order calls return an order with Error status, and list calls
 * throw InvalidOperationException.
 */
using SyvoBex.Net.Api;
using SyvoBex.Stock.Account;
using SyvoBex.Stock.Stream;
using GalmeLia.Net.Models;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using CreateOrderRequest = SyvoBex.Net.Api.CreateOrderRequest;

namespace SyvoBex.Stock;

/// <summary>Wallet actions - orders, positions and balances.</summary>
public sealed partial class BetDexStock
{
  public async Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default)
  {
    // A failed call or a missing balance list gives an empty result rather than an exception.
    // Entries with no currency id are dropped, and missing amounts become zero, so
    // BalanceAvailable 5 with Balance null gives Available 5 and Total 0.
    var response = await _rest.FetchWalletAsync(_walletId!, ct);
    if (!response.IsSuccess || response.Data?.Balances is not { } balances)
      return Array.Empty<StockBalance>();
    return balances
      .Where(b => b.CurrencyId != null)
      .Select(b => new StockBalance
      {
        Currency = b.CurrencyId!,
        Available = b.BalanceAvailable ?? decimal.Zero,
        Total = b.Balance ?? decimal.Zero
      })
      .ToList();
  }
  public async Task<StockOrder> PlaceOrderAsync(StockOrderRequest request, CancellationToken ct = default)
  {
    // Size is sent as the stake, ToApiSide sends Back as Back and any other side as Against, and
    // CancelUnmatched picks the match behaviour. ToStockOrder turns a failed response into an
    // order with Error status instead of throwing.
    var response = await _rest.CreateOrderAsync(new CreateOrderRequest
    {
      WalletId = _walletId!,
      MarketId = request.MarketId,
      RunnerId = request.RunnerId,
      Side = ToApiSide(request.Side),
      Price = request.Price,
      Stake = request.Size,
      KeepWhenInPlay = request.KeepInPlay,
      MatchBehavior = request.CancelUnmatched ? SyvoBex.Net.Api.MatchBehavior.CancelUnmatched : SyvoBex.Net.Api.MatchBehavior.RetainUnmatched,
      Reference = request.Reference
    }, ct);
    return ToStockOrder(response);
  }
  public async Task<StockOrder> CancelOrderAsync(string orderId, CancellationToken ct = default)
  {
    // Single-order results go through the same conversion as PlaceOrderAsync, with empty lookups,
    // so market, event and sport names stay null.
    return ToStockOrder(await _rest.CancelOrderAsync(orderId, ct));
  }
  public async Task<StockOrder> GetOrderAsync(string orderId, CancellationToken ct = default)
  {
    return ToStockOrder(await _rest.FetchOrderAsync(orderId, ct));
  }
  public async Task<IReadOnlyList<StockOrder>> GetOpenOrdersAsync(CancellationToken ct = default)
  {
    var orders = new List<StockOrder>();
    // Pages are zero-based, up to MaxEventPages pages of OwnPageSize each, so at most 4000 orders.
    // With TotalPages 3, pages 0, 1 and 2 are read, and after page 2 the check 3 >= 3 ends the
    // loop. A missing TotalPages stops after the current page.
    var page = 0;
    while (page < MaxEventPages)
    {
      // The filter is a list of pairs rather than a dictionary, so statuses can appear three times
      // and select Pending, Unmatched and PartiallyMatched orders together.
      var r = await _rest.FetchOrdersEnvelopeAsync([
        ("walletIds", _walletId!),
        ("statuses", "Pending"),
        ("statuses", "Unmatched"),
        ("statuses", "PartiallyMatched"),
        ("size", OwnPageSize.ToString()),
        ("page", page.ToString())
      ], ct);
      if (!r.IsSuccess || r.Data is not { } data)
        throw new InvalidOperationException(r.Error ?? "Failed to load orders");
      // The lookups are rebuilt from each page's own envelope before that page's orders are
      // converted.
      var names = Names(data.Markets, data.Events);
      var sports = Sports(data.Markets, data.Events, data.EventGroups, data.Subcategories);
      orders.AddRange((data.Orders ?? []).Where(o => o.Id != null).Select(o => ToStockOrder(o, names, sports)));
      if (data.Meta?.Page?.TotalPages is not { } pages || page + 1 >= pages) break;
      page++;
    }
    return orders;
  }
  public async Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default)
  {
    var response = await _rest.FetchAllPositionsAsync(_walletId!, ct);
    if (!response.IsSuccess)
      throw new InvalidOperationException(response.Error ?? "Failed to load positions");
    // Only the first market id of each position is used. Positions with no market id, or whose
    // exposures are all zero or unreadable, are dropped, so exposures of 0 and 0 mean no position
    // is shown.
    var markets = (response.Data ?? [])
      .Select(p => (p.Market?.Ids?.FirstOrDefault(), Exposures(p.Exposures)))
      .Where(p => p.Item1 is { } && p.Item2.Values.Any(a => a != decimal.Zero))
      .ToList();
    // One market request runs per position, all at once. Markets that fail to load give null and
    // OfType removes them, but an exception in any request faults the whole WhenAll.
    var enriched = await Task.WhenAll(markets.Select(p => PositionAsync(p.Item1!, p.Item2, ct)));
    return enriched
      .OfType<StockPosition>()
      .ToList();
  }
  /// <summary>
  /// Exposure rows follow the market's outcome order, with outcomes lacking Ordering placed last.
  /// Each outcome takes its amount from the parsed exposures, or zero if it has none, and amounts
  /// for ids that are not among the outcomes are not shown. RunnerId is empty because the position
  /// covers the whole market, and IsSettled is true only for Closed markets.
  /// </summary>
  private async Task<BetDexPosition?> PositionAsync(string marketId, Dictionary<string, decimal> amounts, CancellationToken ct)
  {
    var response = await _rest.FetchMarketEnvelopeAsync(marketId, ct);
    if (!response.IsSuccess || response.Data?.Markets?.FirstOrDefault() is not { } market) return null;
    var ev = response.Data?.Events?.FirstOrDefault();
    var sport = response.Data?.Subcategories?.FirstOrDefault();
    var exposures = (response.Data?.MarketOutcomes ?? [])
      .Where(o => o.Id != null)
      .OrderBy(o => o.Ordering ?? int.MaxValue)
      .Select(o => new BetDexExposure(o.Id!, o.Title ?? o.Id!, amounts.GetValueOrDefault(o.Id!)))
      .ToList();
    return new BetDexPosition
    {
      MarketId = marketId,
      RunnerId = string.Empty,
      MarketName = market.Name,
      EventName = ev?.Name,
      IsSettled = market.Status == Status.Closed,
      EndAt = ev?.ExpectedStartTime,
      Exposures = exposures,
      SportId = sport?.Id,
      SportName = sport?.Name
    };
  }
  /// <summary>
  /// Values arrive untyped as JsonElement. JSON numbers and numeric strings are both accepted, with
  /// strings parsed in invariant culture using Float style, so "12.5" gives 12.5 and "1e2" gives
  /// 100. Any other value is skipped, and a null map gives an empty result.
  /// </summary>
  private static Dictionary<string, decimal> Exposures(Dictionary<string, object>? raw)
  {
    var result = new Dictionary<string, decimal>();
    foreach (var (key, value) in raw ?? [])
    {
      if (value is System.Text.Json.JsonElement e && e.ValueKind == System.Text.Json.JsonValueKind.Number && e.TryGetDecimal(out var number))
      {
        result[key] = number;
      }
      else if (value is System.Text.Json.JsonElement s && s.ValueKind == System.Text.Json.JsonValueKind.String && decimal.TryParse(s.GetString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var text))
      {
        result[key] = text;
      }
    }
    return result;
  }
  /// <summary>
  /// Only one page is read, and the limit is clamped to 1..OwnPageSize, so 0 becomes 1 and 500
  /// becomes 200.
  /// </summary>
  public async Task<IReadOnlyList<StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default) => await TradesAsync([("size", Math.Clamp(limit, 1, OwnPageSize).ToString())], ct);
  public Task<IReadOnlyList<StockTrade>> GetMarketTradesAsync(string marketId, string? runnerId = null, int limit = 100, CancellationToken ct = default) => Task.FromResult<IReadOnlyList<StockTrade>>(Array.Empty<StockTrade>());
  /// <summary>
  /// The wallet filter is put in front of the caller's filters. Trades with no id or market id are
  /// skipped, and the result is sorted newest first by MatchedAt.
  /// </summary>
  private async Task<List<StockTrade>> TradesAsync(IEnumerable<(string Key, string? Value)> filters, CancellationToken ct)
  {
    var response = await _rest.FetchTradesEnvelopeAsync(filters.Prepend(("walletIds", _walletId!)), ct);
    if (!response.IsSuccess || response.Data is not { } data)
      throw new InvalidOperationException(response.Error ?? "Failed to load trades");
    var names = Names(data.Markets, data.Events);
    var sports = Sports(data.Markets, data.Events, data.EventGroups, data.Subcategories);
    // Trades do not carry an outcome title, so titles are taken from the envelope's orders by
    // order id. A repeated order id makes ToDictionary throw.
    var outcomes = (data.Orders ?? []).Where(o => o.Id != null).ToDictionary(o => o.Id!, o => o.OutcomeTitle);
    return (data.Trades ?? [])
      .Where(t => t.Id != null && t.Market?.Ids?.FirstOrDefault() != null)
      .Select(StockTrade (t) =>
      {
        var marketId = t.Market!.Ids!.First();
        var orderId = t.Order?.Ids?.FirstOrDefault();
        // For a market missing from the lookup, GetValueOrDefault on the tuple yields (null,
        // null).
        var (marketName, eventName) = names.GetValueOrDefault(marketId);
        var (sportId, sportName) = sports.GetValueOrDefault(marketId);
        return new BetDexTrade
        {
          TradeId = t.Id!,
          ProfitLoss = t.ProfitLoss,
          SportId = sportId,
          SportName = sportName,
          OrderId = orderId,
          MarketId = marketId,
          RunnerId = t.RunnerId,
          MarketName = marketName,
          EventName = eventName,
          OutcomeTitle = orderId is null ? null : outcomes.GetValueOrDefault(orderId),
          Side = ToNeutralSide(t.Side),
          Price = t.Price ?? decimal.Zero,
          Size = t.Stake ?? decimal.Zero,
          MatchedAt = t.CreatedAt
        };
      })
      .OrderByDescending(t => t.MatchedAt)
      .ToList();
  }
  /// <summary>
  /// Follows each market's chain market → event → event group → subcategory using the first id at
  /// each step, and treats the subcategory as the sport. For example, market M in event E, E in
  /// group G and G in subcategory S named "Tennis" gives M → (S, "Tennis"). A break anywhere in the
  /// chain gives (null, null).
  /// </summary>
  private static Dictionary<string, (string? Id, string? Name)> Sports(List<MarketSummary>? markets, List<EventSummary>? eventList, List<EventGroupSummary>? groupList, List<SubcategorySummary>? subcategoryList)
  {
    var events = (eventList ?? []).Where(e => e.Id != null).ToDictionary(e => e.Id!, e => e.EventGroup?.Ids?.FirstOrDefault());
    var groups = (groupList ?? []).Where(g => g.Id != null).ToDictionary(g => g.Id!, g => g.Subcategory?.Ids?.FirstOrDefault());
    var names = (subcategoryList ?? []).Where(x => x.Id != null).ToDictionary(x => x.Id!, x => x.Name);
    var result = new Dictionary<string, (string? Id, string? Name)>();
    foreach (var market in (markets ?? []).Where(m => m.Id != null))
    {
      var eventId = market.Event?.Ids?.FirstOrDefault();
      var groupId = eventId is null ? null : events.GetValueOrDefault(eventId);
      var sportId = groupId is null ? null : groups.GetValueOrDefault(groupId);
      // If the sport id is found but that subcategory is not in the envelope, the id is kept and
      // the name is null.
      result[market.Id!] = (sportId, sportId is null ? null : names.GetValueOrDefault(sportId));
    }
    return result;
  }
  /// <summary>
  /// Maps market id to (market name, event name), and a market with no known event gets a null
  /// event name. Market ids must be unique within the response, or ToDictionary throws.
  /// </summary>
  private static Dictionary<string, (string?, string?)> Names(List<MarketSummary>? markets, List<EventSummary>? events)
  {
    var eventNames = (events ?? [])
      .Where(e => e.Id != null)
      .ToDictionary(e => e.Id!, e => e.Name);
    return (markets ?? [])
      .Where(m => m.Id != null)
      .ToDictionary(m => m.Id!, m =>
      {
        var eventId = m.Event?.Ids?.FirstOrDefault();
        return (m.Name, eventId is null ? null : eventNames.GetValueOrDefault(eventId));
      });
  }
}
