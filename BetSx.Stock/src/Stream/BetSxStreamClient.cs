/*
 * Keeps a realtime websocket connection and turns its pushed frames into typed events. The
 * Subscribe methods only add channel names to the socket. Each incoming frame reaches Route, which
 * reads the push envelope, matches the channel name and deserializes the data into the model for
 * that channel before raising the matching event. The socket's Connected event is forwarded, and
 * socket status changes are passed on as StatusChanged.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using BetSx.Net.Api;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace BetSx.Stock.Stream;

public sealed partial class BetSxStreamClient: FastWebCoreClient
{
    public const string MainnetUri = "wss://realtime.sx.bet/connection/websocket";
    public const string TestnetUri = "wss://realtime.toronto.sx.bet/connection/websocket";

    /// <summary>
    /// Prefixed names get a market hash or account address appended to form a channel. The others
    /// are fixed global channels that Route compares by exact match.
    /// </summary>
    private const string BookPrefix    = "orderbook_v3:";
    private const string OrdersPrefix  = "account:orders_v3_#";
    private const string FillsPrefix   = "account:fills_v3_#";
    private const string MarketsChannel= "markets:global";
    private const string TradesChannel = "recent_trades_v3:global";
    private const string ScoresChannel = "fixtures:live_scores";

    private readonly BetSxSocket _socket;
    private readonly FastWebLogger _log;

    public event Action<SxBook>? BookUpdated;
    public event Action<SxOrder>? OrderUpdated;
    public event Action<SxFill>? FillUpdated;
    public event Action<List<SxMarket>>? MarketsChanged;
    public event Action<SxPublicTrade>? TradePublished;
    public event Action<SxLiveScore>? ScoreChanged;
    public event Action<FastWebStatus>? StatusChanged;
    public event Action? Connected;

    /// <summary>
    /// Creates one socket and passes it to the private constructor, so the base class and _socket
    /// hold the same instance.
    /// </summary>
    public BetSxStreamClient(FastWebOptions option, BetSx.Net.BetSxRestClient rest)
        : this(new BetSxSocket(option, new FastWebStats(option.Logger, null),rest), option) { }

    private BetSxStreamClient(BetSxSocket socket, FastWebOptions option)
        : base(socket, option)
    {
        _socket = socket;
        _log = option.Logger;
        // Subscribes once, in construction, so Connected fires for every socket connect from the
        // start.
        _socket.Connected += OnSocketConnected;
    }

    private void OnSocketConnected() => Connected?.Invoke();

    public void SubscribeBook(string marketHash) => _socket.AddChannel(BookPrefix + marketHash);

    public void SubscribeMarketChanges() => _socket.AddChannel(MarketsChannel);

    public void SubscribePublicTrades() => _socket.AddChannel(TradesChannel);

    public void SubscribeLiveScores() => _socket.AddChannel(ScoresChannel);

    /// <summary>
    /// An account needs two channels, orders and fills, both keyed by the same address.
    /// </summary>
    public void SubscribeAccount(string address)
    {
        _socket.AddChannel(OrdersPrefix + address);
        _socket.AddChannel(FillsPrefix + address);
    }

    /// <summary>
    /// The two waits run one after the other, so the total wait can reach twice the timeout. The
    /// result is true only when both channels confirm.
    /// </summary>
    public async Task<bool> WaitAccountAsync(string address, TimeSpan timeout)
    {
        var orders = await _socket.WaitSubscribedAsync(OrdersPrefix + address, timeout);
        var fills  = await _socket.WaitSubscribedAsync(FillsPrefix + address, timeout);
        return orders & fills;
    }

    protected override void SocketStatusEvent(FastWebStatus status)
        => StatusChanged?.Invoke(status);

    protected override void SocketMessageEvent(ReadOnlySpan<byte> payload)
    {
        if (_log is { Raw: true })
            _log.Info("RAW WS ← " + System.Text.Encoding.UTF8.GetString(payload));

        // Parse errors are logged and swallowed, so a malformed frame never escapes this callback.
        try { Route(payload); }
        catch (Exception ex) { _log?.Error("[SX][Message] frame unparsed", ex); }
    }

    internal void Route(ReadOnlySpan<byte> payload)
    {
        // A cheap byte search skips frames with no "push" text before any JSON parsing.
        if (payload.IndexOf("\"push\""u8) < 0) return;

        var frame  = JsonSerializer.Deserialize(payload, SxStreamJsonContext.Default.SxPushFrame);
        var chan   = frame?.Push?.Channel;
        var data   = frame?.Push?.Pub?.Data;
        // Frames with no channel or no data are dropped.
        if (chan is null || data is not { } element) return;

        // Markets is checked before the object-only test below because its data may be an array.
        if (chan == MarketsChannel)
        {
            RouteMarkets(element);
            return;
        }

        // Every remaining channel expects a JSON object, so other kinds are ignored.
        if (element.ValueKind != JsonValueKind.Object) return;

        if (chan == ScoresChannel)
        {
            var score = JsonSerializer.Deserialize(element, BetSxJsonContext.Default.SxLiveScore);
            // A score without an EventId is dropped.
            if (score?.EventId != null) ScoreChanged?.Invoke(score);
            return;
        }

        if (chan == TradesChannel)
        {
            // Trades, orders and fills arrive wrapped in a box object, and only the inner value is
            // raised.
            var trade = JsonSerializer.Deserialize(element, BetSxJsonContext.Default.SxTradeBox)?.Trade;
            if (trade is not null) TradePublished?.Invoke(trade);
            return;
        }

        if (chan.StartsWith(BookPrefix, StringComparison.Ordinal))
        {
            RouteBook(chan, element);
            return;
        }

        // Data from unmatched channel names falls through with no event.
        if (chan.StartsWith(OrdersPrefix, StringComparison.Ordinal))
        {
            var order = JsonSerializer.Deserialize(element, BetSxJsonContext.Default.SxOrderBox)?.Order;
            if (order is not null) OrderUpdated?.Invoke(order);
        }
        else if (chan.StartsWith(FillsPrefix, StringComparison.Ordinal))
        {
            var fill = JsonSerializer.Deserialize(element, BetSxJsonContext.Default.SxFillBox)?.Fill;
            if (fill is not null) FillUpdated?.Invoke(fill);
        }
    }

    /// <summary>
    /// Turns either an array or a single object into one list. Any other kind, or an empty result,
    /// raises nothing.
    /// </summary>
    private void RouteMarkets(JsonElement element)
    {
        var list = new List<SxMarket>();
        if (element.ValueKind == JsonValueKind.Array)
        {
            var arr = JsonSerializer.Deserialize(element, BetSxJsonContext.Default.ListSxMarket);
            if (arr is not null) list.AddRange(arr);
        }
        else if (element.ValueKind == JsonValueKind.Object)
        {
            var m = JsonSerializer.Deserialize(element, BetSxJsonContext.Default.SxMarket);
            if (m is not null) list.Add(m);
        }
        if (list.Count > 0) MarketsChanged?.Invoke(list);
    }

    private void RouteBook(string channel, JsonElement element)
    {
        var book = JsonSerializer.Deserialize(element, BetSxJsonContext.Default.SxBook);
        if (book is null) return;
        // A book without its own hash takes the channel suffix. For example, "orderbook_v3:abc"
        // gives "abc".
        if (string.IsNullOrEmpty(book.MarketHash))
            book.MarketHash = channel[BookPrefix.Length..];
        BookUpdated?.Invoke(book);
    }

    /// <summary>
    /// Follows the envelope {"push":{"channel":…,"pub":{"data":…}}}.
    /// </summary>
    private sealed class SxPushFrame
    {
        [JsonPropertyName("push")]
        public SxPush? Push { get; set; }
    }

    private sealed class SxPush
    {
        [JsonPropertyName("channel")]
        public string? Channel { get; set; }
        [JsonPropertyName("pub")]
        public SxPublication? Pub { get; set; }
    }

    private sealed class SxPublication
    {
        /// <summary>
        /// Kept as a raw JsonElement so each channel can deserialize its own shape later.
        /// </summary>
        [JsonPropertyName("data")]
        public JsonElement? Data { get; set; }
    }

    [JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true)]
    [JsonSerializable(typeof(SxPushFrame))]
    private partial class SxStreamJsonContext : JsonSerializerContext;
}
