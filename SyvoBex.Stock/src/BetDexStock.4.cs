/*
 * Push side of the provider: opens the socket once, subscribes to the wallet's orders and wallet
 * updates, and turns socket messages into neutral events. Prices and market status both raise
 * PriceUpdated, order messages raise OrderUpdated, socket status changes raise LinkChanged, and
 * wallet messages trigger a REST balance read that raises BalancesUpdated. It also holds the
 * conversions from REST orders, sides and statuses to neutral types, which the other parts of the
 * class use.
 */
using SyvoBex.Net.Api;
using SyvoBex.Stock.Account;
using SyvoBex.Stock.Stream;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Sockets.Models;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using OrderStatus = GalmeLia.Stock.Orders.StockOrderStatus;
using Side = GalmeLia.Stock.Orders.StockSide;
using RestOrderStatus = SyvoBex.Net.Api.OrderStatus;
using RestSide = SyvoBex.Net.Api.Side;

namespace SyvoBex.Stock;

/// <summary>Push streams - sockets, balances, messages.</summary>
public sealed partial class BetDexStock
{
  /// <summary>
  /// The semaphore makes concurrent callers wait their turn, so connection and subscription happen
  /// once and later callers just see _streamOpen. A failed connect returns false and leaves the
  /// flag unset, so the next call tries again. The release sits in finally so an exception from
  /// ConnectAsync cannot leave the gate held.
  /// </summary>
  private async Task<bool> EnsureStreamAsync(CancellationToken ct)
  {
    await _streamGate.WaitAsync(ct);
    try
    {
      if (_streamOpen)
        return true;
      if (!await _stream.ConnectAsync())
        return false;
      _stream.SubscribeOrders(_appId!, _walletId!);
      _stream.SubscribeWallets(new[] { _walletId! });
      _streamOpen = true;
      return true;
    }
    finally
    {
      _streamGate.Release();
    }
  }
  /// <summary>
  /// Throws if the socket cannot connect, then reads balances once so subscribers get a value
  /// before the first wallet message arrives.
  /// </summary>
  public async Task SubscribeBalancesAsync(CancellationToken ct = default)
  {
    if (!await EnsureStreamAsync(ct))
      throw new InvalidOperationException("BetDEX stream did not connect.");
    Logger.LogInformation("BALANCE BetDex subscribed to wallet updates");
    await PushBalancesAsync("subscribe", ct);
  }
  private void OnWalletUpdate(WalletUpdateMessage m)
  {
    // Messages for other wallets are ignored, with ids compared ignoring case.
    if (!string.Equals(m.WalletId, _walletId, StringComparison.OrdinalIgnoreCase))
      return;
    Logger.LogInformation("BALANCE BetDex wallet update currency={Currency} balance={Balance} change={Change}",
      m.CurrencyId, m.Balance, m.Change);
    // The amounts in the message are only logged. The full balance list is read again over REST
    // without awaiting, and with no cancellation.
    _ = PushBalancesAsync("wallet update", CancellationToken.None);
  }
  /// <summary>
  /// Errors are logged rather than thrown because wallet-message callers do not await this.
  /// Cancellation still passes through. Because GetBalancesAsync returns an empty list on failure,
  /// subscribers can receive an empty list.
  /// </summary>
  private async Task PushBalancesAsync(string reason, CancellationToken ct)
  {
    try
    {
      var balances = await GetBalancesAsync(ct);
      Logger.LogInformation("BALANCE BetDex read after {Reason}: {Balances}",
        reason, string.Join(", ", balances.Select(b => $"{b.Currency} {b.Available}/{b.Total}")));
      BalancesUpdated?.Invoke(balances);
    }
    catch (Exception ex) when (ex is not OperationCanceledException)
    {
      Logger.LogError(ex, "BALANCE BetDex read after {Reason} failed", reason);
    }
  }
  public async Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
  {
    if (!await EnsureStreamAsync(ct))
      throw new InvalidOperationException("BetDEX stream did not connect.");
    // An empty collection still makes sure the socket is open but subscribes nothing. Each market
    // id is subscribed on both the price and the status channel.
    if (marketIds.Count > 0)
    {
      _stream.SubscribeMarketPrices(marketIds.ToArray());
      _stream.SubscribeMarketStatus(marketIds.ToArray());
    }
  }
  private void OnSocketStatus(FastWebStatus status, string channel)
  {
    // Connected maps to Ready, Reconnecting to Reconnecting, and any other status to Closed. Every
    // status is logged, but LinkChanged fires only on a change, so two Reconnecting statuses in a
    // row raise one event.
    var link = status switch
    {
      FastWebStatus.Connected => StockLink.Ready,
      FastWebStatus.Reconnecting => StockLink.Reconnecting,
      _ => StockLink.Closed
    };
    Logger.LogInformation("LINK {Stock} {Channel} socket {Status}: {From} -> {To}", "BetDex", channel, status, Link, link);
    if (link == Link)
      return;
    Link = link;
    LinkChanged?.Invoke(link);
  }
  private void OnMarketStatus(MarketStatusUpdateMessage m)
  {
    if (m.MarketId == null)
      return;
    // The status is compared with the enum name, case-sensitively. Anything but "Open" is Closed,
    // Open with Suspended true is Suspended, and otherwise the market is Open. The update carries
    // state and in-play flags but no price levels.
    var state = m.Status != nameof(Status.Open)
      ? StockMarketState.Closed
      : m.Suspended == true ? StockMarketState.Suspended : StockMarketState.Open;
    var inPlay = m.InPlayStatus == nameof(InPlayStatus.InPlay);
    Logger.LogInformation("STATUS BetDex market {Market} status={Status} suspended={Suspended} inPlay={InPlayStatus} -> {State} inPlay={InPlay}",
      m.MarketId, m.Status, m.Suspended, m.InPlayStatus, state, inPlay);
    PriceUpdated?.Invoke(new StockPriceUpdate { MarketId = m.MarketId, State = state, InPlay = inPlay });
  }
  private void OnMarketPrice(MarketPriceUpdateMessage m)
  {
    if (m.MarketId == null)
      return;
    var levels = (m.Prices ?? [])
      .Where(p => p.RunnerId != null)
      .Select(p => new StockPriceLevel
      {
        RunnerId = p.RunnerId!,
        Side = ToNeutralSide(p.Side),
        Price = p.Price ?? decimal.Zero,
        Size = p.Liquidity ?? decimal.Zero
      })
      .ToList();
    // IsSnapshot is true only when UpdateType is "Snapshot", ignoring case. A missing price or
    // liquidity becomes 0.
    PriceUpdated?.Invoke(new StockPriceUpdate
    {
      MarketId = m.MarketId,
      IsSnapshot = string.Equals(m.UpdateType, "Snapshot", StringComparison.OrdinalIgnoreCase),
      Levels = levels
    });
  }
  private void OnOrderUpdate(OrderUpdateMessage m)
  {
    // Messages without an order id, or for another wallet, are dropped. The status string goes
    // through ParseStreamStatus, and trades without an id are left out.
    if (m.OrderId == null)
      return;
    if (!string.Equals(m.WalletId, _walletId, StringComparison.OrdinalIgnoreCase))
      return;
    OrderUpdated?.Invoke(new StockOrderUpdate
    {
      OrderId = m.OrderId,
      MarketId = m.MarketId,
      Status = ParseStreamStatus(m.Status),
      Price = m.Price ?? decimal.Zero,
      Size = m.Stake ?? decimal.Zero,
      SizeRemaining = m.StakeUnmatched ?? decimal.Zero,
      Trades = (m.Trades ?? []).Where(t => t.TradeId != null).Select(t => new StockOrderTrade
      {
        TradeId = t.TradeId!,
        Price = t.Price ?? decimal.Zero,
        Size = t.Stake ?? decimal.Zero,
        MatchedAt = t.CreatedAt
      }).ToList()
    });
  }
  private static StockOrder ToStockOrder(GalmeLia.Net.Models.ApiResponse<SyvoBex.Net.Api.Order> r)
  {
    // A failed response becomes an order with Error status and reject code "UNKNOWN" when the API
    // gives none. BetId uses the data's id if a failed response still carried data.
    if (!r.IsSuccess || r.Data == null)
      return new StockOrder
      {
        BetId = r.Data?.Id ?? string.Empty,
        Status = OrderStatus.Error,
        RejectCode = r.ErrorCode ?? "UNKNOWN",
        Error = r.Error
      };
    // The empty lookups mean single-order results carry no market, event or sport names.
    return ToStockOrder(r.Data, [], []);
  }
  /// <summary>
  /// Names and sport are looked up by the order's first market id. SizeMatched is stake minus
  /// unmatched minus voided, and is set only when both stake and unmatched are present. Stake 10,
  /// unmatched 3 and voided 2 give 5, and a missing voided amount counts as 0.
  /// </summary>
  private static StockOrder ToStockOrder(SyvoBex.Net.Api.Order o, Dictionary<string, (string? MarketName, string? EventName)> names, Dictionary<string, (string? SportId, string? SportName)> sports)
  {
    var marketId = o.Market?.Ids?.FirstOrDefault();
    var (marketName, eventName) = marketId is null ? (null, null) : names.GetValueOrDefault(marketId);
    var (sportId, sportName) = marketId is null ? ((string?)null, (string?)null) : sports.GetValueOrDefault(marketId);
    return new BetDexOrder
    {
      SportId = sportId,
      SportName = sportName,
      BetId = o.Id,
      MarketId = marketId,
      RunnerId = o.RunnerId,
      MarketName = marketName,
      EventName = eventName,
      OutcomeTitle = o.OutcomeTitle,
      PlacedAt = o.CreatedAt,
      Status = ToNeutralStatus(o.Status),
      Side = ToNeutralSide(o.Side),
      Price = o.Price ?? decimal.Zero,
      Size = o.Stake ?? decimal.Zero,
      SizeMatched = o.Stake is { } stake && o.StakeUnmatched is { } unmatched
        ? stake - unmatched - (o.StakeVoided ?? decimal.Zero)
        : (decimal?)null,
      SizeRemaining = o.StakeUnmatched,
      SizeCancelled = o.StakeVoided
    };
  }
  /// <summary>
  /// Back stays Back, and every other neutral side is sent as Against.
  /// </summary>
  private static RestSide ToApiSide(Side side) => side == Side.Back ? RestSide.Back : RestSide.Against;
  /// <summary>
  /// Only Against maps to Lay; null and any other value map to Back.
  /// </summary>
  private static Side ToNeutralSide(RestSide? side) => side == RestSide.Against ? Side.Lay : Side.Back;
  private static Side ToNeutralSide(string? side) => string.Equals(side, "Against", StringComparison.OrdinalIgnoreCase) ? Side.Lay : Side.Back;
  /// <summary>
  /// Insufficient is reported as Lapsed and Voided as Cancelled. Null and any status not listed
  /// become Unknown.
  /// </summary>
  private static OrderStatus ToNeutralStatus(RestOrderStatus? status) => status switch
  {
    RestOrderStatus.Insufficient => OrderStatus.Lapsed,
    RestOrderStatus.Voided => OrderStatus.Cancelled,
    RestOrderStatus.PartiallyMatched => OrderStatus.Partial,
    RestOrderStatus.Matched => OrderStatus.Matched,
    RestOrderStatus.Error => OrderStatus.Error,
    RestOrderStatus.Killed => OrderStatus.Killed,
    RestOrderStatus.Suspended => OrderStatus.Suspended,
    RestOrderStatus.Rejected => OrderStatus.Rejected,
    RestOrderStatus.Unmatched => OrderStatus.Unmatched,
    _ => OrderStatus.Unknown
  };
  /// <summary>
  /// The string is first tried as a neutral status name, ignoring case, and then as a REST status
  /// mapped through ToNeutralStatus. A null string, or one that names neither, is reported as
  /// Unmatched.
  /// </summary>
  private static OrderStatus ParseStreamStatus(string? status) => Enum.TryParse<OrderStatus>(status, true, out var parsed) ? parsed
    : Enum.TryParse<RestOrderStatus>(status, true, out var rest) ? ToNeutralStatus(rest) : OrderStatus.Unmatched;
}
