/*
 * Core of the BetDEX provider: holds the REST and stream clients, the credentials and wallet id,
 * the session-renewal loop, the link state and the capability flags, and builds grouped market
 * sections for an event. Setup runs in order. Either the full constructor or SetCredentials calls
 * Wire, which stores the clients and connects stream events to the handlers. LoginAsync then opens
 * a session and starts renewing it in the background, while the parameterless constructor leaves
 * the clients unset until SetCredentials is called.
 */
using System.Globalization;
using System.Text.Json;
using SyvoBex.Net;
using SyvoBex.Net.Api;
using SyvoBex.Stock.Account;
using SyvoBex.Stock.Discovery;
using SyvoBex.Stock.Stream;
using Microsoft.Extensions.Logging;
using R=GalmeLia.Stock.Discovery;
using GalmeLia.Net.Sockets.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Exceptions;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using OrderStatus = GalmeLia.Stock.Orders.StockOrderStatus;
using Side = GalmeLia.Stock.Orders.StockSide;
using RestOrderStatus = SyvoBex.Net.Api.OrderStatus;
using RestSide = SyvoBex.Net.Api.Side;

namespace SyvoBex.Stock;

/// <summary>Betting-exchange provider backed by BetDEX.</summary>
public sealed partial class BetDexStock : BetStock, IStock, IDisposable
{
  /// <summary>
  /// Assigned only in Wire, and SetCredentials treats a non-null _rest as a sign that credentials
  /// are already set.
  /// </summary>
  private BetDexRestClient _rest = null!;
  private BetDexStreamClient _stream = null!;
  private string? _appId;
  private string? _apiKey;
  private string? _walletId;
  /// <summary>
  /// Cancels the renewal loop started by the previous login, so only one loop runs at a time.
  /// </summary>
  private CancellationTokenSource? _keepSession;
  /// <summary>
  /// Read and set under _streamGate, and cleared again in Dispose.
  /// </summary>
  private bool _streamOpen;
  /// <summary>
  /// Shared browse catalogue load, replaced by CatalogAsync when it faults and cleared by
  /// InvalidateBrowse.
  /// </summary>
  private Task<BetDexCatalog>? _catalog;
  private const int EventPageSize = 200;
  private const int MaxEventPages = 20;
  public event Action<StockPriceUpdate>? PriceUpdated;
  public event Action<StockOrderUpdate>? OrderUpdated;
  public event Action<StockLink>? LinkChanged;
  public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated;
  private const int OwnPageSize = 200;
  private readonly SemaphoreSlim _streamGate = new(1, 1);
  /// <summary>
  /// Stays Reconnecting until the first socket status arrives.
  /// </summary>
  public StockLink Link { get; private set; } = StockLink.Reconnecting;
  public StockAccount? Account { get; private set; }
  public BetDexStock()
  {
  }
  public BetDexStock(BetDexRestClient rest, BetDexStreamClient stream, string appId, string apiKey, string walletId)
  {
    Wire(rest, stream, appId, apiKey, walletId);
  }
  /// <summary>
  /// The explicit interface events forward to the public events, so handlers added either way share
  /// one invocation list.
  /// </summary>
  event Action<StockPriceUpdate>? IStock.PriceUpdated
  {
    add => PriceUpdated += value;
    remove => PriceUpdated -= value;
  }
  event Action<StockOrderUpdate>? IStock.OrderUpdated
  {
    add => OrderUpdated += value;
    remove => OrderUpdated -= value;
  }
  /// <summary>
  /// Each instance can be wired only once. UseSandbox picks the sandbox or production REST and
  /// stream endpoints, and socket log output is sent to Logger.
  /// </summary>
  public override void SetCredentials(string appId, string apiKey, string walletId)
  {
    if (_rest is not null)
      throw new InvalidOperationException("Credentials are already set for this stock instance.");
    var restUrl = UseSandbox ? "https://sandbox.api.btdx.io/" : "https://prod.api.btdx.io/";
    var streamUrl = UseSandbox ? "wss://sandbox.stream.btdx.io" : "wss://prod.stream.btdx.io";
    var stream = new BetDexStreamClient(new FastWebOptions
    {
      Uri = streamUrl,
      KeepAliveInterval = TimeSpan.FromSeconds(5),
      KeepAliveTimeout = TimeSpan.FromSeconds(5),
      Logger = new FastWebLogger(
        "[BetDex WS] ",
        m => Logger.LogInformation("{Message}", m),
        m => Logger.LogError("{Message}", m),
        false)
    });
    Wire(new BetDexRestClient(new HttpClient(), restUrl, Logger), stream, appId, apiKey, walletId);
  }
  private void Wire(BetDexRestClient rest, BetDexStreamClient stream, string appId, string apiKey, string walletId)
  {
    _rest = rest;
    _stream = stream;
    _appId = appId;
    _apiKey = apiKey;
    _walletId = walletId;
    // Every access token the REST client receives, from login or renewal, is passed to the stream
    // client so the socket uses the current session.
    _rest.AccessTokenChanged += _stream.SetAccessToken;
    _stream.StatusChanged += s => OnSocketStatus(s, "stream");
    _stream.MarketPriceUpdated += OnMarketPrice;
    _stream.MarketStatusUpdated += OnMarketStatus;
    _stream.WalletUpdated += OnWalletUpdate;
    _stream.OrderUpdated += OnOrderUpdate;
  }
  /// <summary>
  /// Returns false when the call fails or the token is empty. On success it sets Account and
  /// restarts the keeper without awaiting it, and the keeper catches its own exceptions.
  /// </summary>
  public async Task<bool> LoginAsync(CancellationToken ct = default)
  {
    var response = await _rest.StartSessionAsync(new CreateSessionRequest
    {
      AppId = _appId,
      ApiKey = _apiKey,
      WalletId = _walletId
    }, ct);
    if (!response.IsSuccess || response.Data?.AccessToken is not { Length: > 0 })
      return false;
    Account = new StockAccount { Address = _walletId, Kind = "Wallet" };
    _keepSession?.Cancel();
    _keepSession = new CancellationTokenSource();
    _ = KeepSessionAsync(_keepSession.Token);
    return true;
  }
  private async Task KeepSessionAsync(CancellationToken ct)
  {
    try
    {
      // Sleeps until RenewAt and renews, or renews at once if that time has passed. After a failed
      // renewal it waits 30 seconds before checking RenewAt again. The loop ends when RenewAt
      // becomes null.
      while (_rest.RenewAt is { } renewAt)
      {
        var wait = renewAt - DateTimeOffset.UtcNow;
        if (wait > TimeSpan.Zero)
          await Task.Delay(wait, ct);
        if (!await _rest.RenewSessionAsync(ct))
          await Task.Delay(TimeSpan.FromSeconds(30), ct);
      }
    }
    catch (OperationCanceledException)
    {
    }
    catch (Exception ex)
    {
      // Any other failure ends renewal for this session; only a new LoginAsync starts it again.
      Logger.LogError(ex, "BetDEX session keeper stopped");
    }
  }
  public void Dispose()
  {
    _keepSession?.Cancel();
    // Clearing the flag makes a later EnsureStreamAsync connect and subscribe again.
    _stream.Dispose();
    _streamOpen = false;
  }
  public Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default) => Task.FromResult(StockRedeem.Of(StockRedeemStatus.Unsupported));
  public bool Supports(GalmeLia.Stock.Orders.StockOrderCapability capability) => false;
  /// <summary>
  /// Only market data and order placement are reported as supported.
  /// </summary>
  public bool Supports(StockCapability capability) => capability switch
  {
    StockCapability.Markets => true,
    StockCapability.Orders => true,
    _ => false
  };
  public event Action<StockGameUpdate>? GameUpdated
  {
    // Handlers are discarded, so GameUpdated is never raised.
    add { }
    remove { }
  }
  public Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default) => Task.CompletedTask;
  /// <summary>Open markets keyed by discriminator, each one a row.</summary>
  public async Task<IReadOnlyList<StockMarketSection>> GetSectionsAsync(string eventId, CancellationToken ct = default)
  {
    // Loads every open market of the event page by page, up to MaxEventPages pages of
    // EventPageSize each, keeping the raw markets and their summaries by id. Markets are grouped
    // by (market type id, discriminator). Half-time groups sort after the rest because false sorts
    // before true, and groups otherwise keep the order of their first market. Within a group,
    // lines sort by SortKey of MarketValue and then by original position.
    var raw = new List<Market>();
    var summaries = new Dictionary<string, StockMarket>();
    for (var page = 0; page < MaxEventPages; page++)
    {
      var response = await _rest.FetchMarketsEnvelopeAsync(
        [("eventIds", eventId), ("statuses", nameof(Status.Open)), ("size", EventPageSize.ToString()), ("page", page.ToString())],
        ct);
      if (!response.IsSuccess || response.Data is not { } data)
        throw new InvalidOperationException(response.Error ?? "Failed to load markets");
      raw.AddRange((data.Markets ?? []).Where(m => m.Id != null));
      foreach (var summary in Summaries(data)) summaries[summary.Id] = summary;
      if (data.Meta?.Page?.TotalPages is not { } pages || page + 1 >= pages) break;
    }
    return raw
      .Select((m, index) => (Market: m, Index: index, Type: m.MarketType?.Ids?.FirstOrDefault()))
      .GroupBy(x => (x.Type, x.Market.MarketDiscriminator))
      .OrderBy(g => BetDexMarketLines.IsHalfTime(g.Key.Type))
      .ThenBy(g => g.Min(x => x.Index))
      .Select(g =>
      {
        var ms = g.OrderBy(x => BetDexMarketLines.SortKey(x.Market.MarketValue)).ThenBy(x => x.Index).ToList();
        var id = ms[0].Market.Name ?? ms[0].Market.Id!;
        // Every raw market has an id and its page was also passed through Summaries, which keeps
        // the same markets, so the lookup by id finds it. A single market becomes a section with
        // one row that both use the market name, or the id if there is no name.
        if (ms.Count == 1) return new StockMarketSection(id, [new(id, summaries[ms[0].Market.Id!])]);
        // Several lines share the first part of the first market's split name as the section
        // title. Each row is captioned by the second part of its own name, or by the full name
        // when that part is empty.
        var cell = BetDexMarketLines.Split(id).Item1;
        return new StockMarketSection(cell, ms.Select(x =>
        {
          var name = x.Market.Name ?? x.Market.Id!;
          var caption = BetDexMarketLines.Split(name).Item2;
          return new StockMarketRow(caption.Length > 0 ? caption : name, summaries[x.Market.Id!]);
        }).ToList());
      })
      .ToList();
  }
}
