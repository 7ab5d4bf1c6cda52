using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Betfair.Stock.Stream.Enums;
using Microsoft.Extensions.Logging;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Stream;

/// <summary>
/// The Betfair live stream: one TLS connection, one session, prices pushed as they
/// happen. The adapter asks for a book once and gets a tick every time it moves.
///
/// Every request carries an id and the matching answer carries it back, so a
/// subscription can be asked without closing the questions before it. Whatever
/// breaks the socket is put straight again, and the markets and orders are asked
/// for a second time on the new connection.
/// </summary>
public sealed class BetfairStreamClient : IDisposable
{
    private static readonly TimeSpan AnswerTimeout = TimeSpan.FromSeconds(15);
    private static readonly TimeSpan HeartbeatEvery = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Three heartbeat intervals.
    /// </summary>
    private static readonly TimeSpan Silence = TimeSpan.FromSeconds(30);

    /// <summary>
    /// The last entry is reused for every later attempt.
    /// </summary>
    private static readonly int[] BackOffSeconds = [1, 2, 4, 8, 15, 30];

    /// <summary>
    /// The price ladder, the traded volumes, the market definition and the last
    /// traded price.
    /// </summary>
    private static readonly List<string> Fields =
    [
        "EX_ALL_OFFERS",
        "EX_TRADED",
        "EX_MARKET_DEF",
        "EX_LTP",
    ];

    private readonly string _appKey;
    private readonly Func<string> _session;
    private readonly ILogger _logger;

    /// <summary>
    /// Serialises subscribing and reconnecting, so that only one socket is ever being set up.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);
    private readonly ConcurrentDictionary<int, TaskCompletionSource<StreamMessage>> _pending = new();
    private readonly HashSet<string> _markets = [];
    private readonly CancellationTokenSource _life = new();

    private BetfairSocket? _socket;
    private TaskCompletionSource<StreamMessage>? _hello;
    private bool _ready;
    private int _ids;
    private int _reconnecting;
    private bool _disposed;

    /// <summary>
    /// Whether order updates are wanted too. Kept so that a dropped connection asks
    /// for orders again on its own, like the markets do.
    /// </summary>
    private bool _orders;

    /// <summary>
    /// Where the feed is standing.
    /// </summary>
    public StockLink Link { get; private set; } = StockLink.Open;

    public event Action<StockLink>? LinkChanged;

    /// <summary>
    /// A change for one market, with the time Betfair published it and the time the
    /// connection received it.
    /// </summary>
    public event Action<MarketChange, long?, long?>? MarketChanged;

    /// <summary>
    /// A change to the orders on the account: a bet placed somewhere else, matched by
    /// someone else, lapsed. The timestamp is Betfair's clock, carried off the wire
    /// rather than measured here.
    /// </summary>
    public event Action<OrderMarketChange, DateTimeOffset?>? OrderChanged;

    /// <summary>
    /// A failed attempt to connect or log in, with the exception that caused it.
    /// </summary>
    public event Action<Exception>? Faulted;

    /// <param name="appKey">The Betfair application key.</param>
    /// <param name="session">The current session token. Asked for at each connect, so a token that
    /// has been renewed since the client was built is what gets used.</param>
    public BetfairStreamClient(string appKey, Func<string> session, ILogger logger)
    {
        _appKey = appKey;
        _session = session;
        _logger = logger;
    }

    /// <summary>
    /// Asks for order updates, connecting and authenticating first if nothing else
    /// has. Separate from the market subscription because it has to work on its own:
    /// a dry-run session wants the account's bets and watches none of the prices.
    /// </summary>
    public async Task<bool> SubscribeOrdersAsync(CancellationToken ct = default)
    {
        await _gate.WaitAsync(ct);
        try
        {
            // Set before connecting, so the wish for orders survives a failed attempt.
            _orders = true;

            // Orders are asked for only once the connection is up, because && stops at the first
            // false.
            return await EnsureAsync(ct) && await SubscribeOrdersCurrentAsync(ct);
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// Asks for the markets too, on the same connection so that a trade is never put
    /// between the book it was decided on and the book it goes onto.
    /// </summary>
    public async Task<bool> SubscribeAsync(IEnumerable<string> marketIds, CancellationToken ct = default)
    {
        await _gate.WaitAsync(ct);
        try
        {
            // Ids are kept even if connecting fails, so a later reconnect asks for them.
            // Duplicates collapse in the set.
            foreach (var id in marketIds) _markets.Add(id);

            // Markets are asked for only once the connection is up, for the same reason.
            return await EnsureAsync(ct) && await SubscribeCurrentAsync(ct);
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// Connects and logs in, if there is not already a working connection. No-op when
    /// there is, so a caller can ask for orders and then let the market watcher ask for
    /// markets without the second one opening a second socket. Both hold the gate while
    /// they ask, because two callers reconnecting at once would each open a connection
    /// and leave one of them subscribed to a socket nothing is reading.
    /// </summary>
    private async Task<bool> EnsureAsync(CancellationToken ct)
    {
        // A working connection is reused, so a second subscriber never opens a second socket.
        if (_ready) return true;
        if (_disposed) return false;

        var session = _session();
        if (string.IsNullOrEmpty(session))
        {
            _logger.LogWarning("Betfair stream has no session token");
            return false;
        }

        // After a drop, report that the connection is being made again.
        if (Link == StockLink.Closed) SetLink(StockLink.Connecting);

        var socket = new BetfairSocket(_logger);
        // Continuations run asynchronously so that completing this from OnLine does not resume the
        // connect code on the socket's reading path.
        _hello = new TaskCompletionSource<StreamMessage>(TaskCreationOptions.RunContinuationsAsynchronously);

        // Handlers are attached before opening so that the first line, the connection message, is
        // not missed. The closure keeps this socket so that OnClosed can tell it from a newer one.
        socket.Line += OnLine;
        socket.Closed += () => OnClosed(socket);
        _socket = socket;

        try
        {
            await socket.OpenAsync("stream-api.betfair.com", 443, ct);

            var connection = await _hello.Task.WaitAsync(AnswerTimeout, ct);
            _logger.LogInformation("Betfair stream connected {ConnectionId}", connection.ConnectionId);

            var id = NextId();
            var bytes = JsonSerializer.SerializeToUtf8Bytes(
                new AuthenticationRequest { Id = id, AppKey = _appKey, Session = session },
                BetfairStreamJsonContext.Default.AuthenticationRequest);

            var authenticated = await AskAsync(id, bytes, ct);
            if (authenticated is null || authenticated.StatusCode != BetfairStreamStatusCode.Success)
            {
                _logger.LogWarning("Betfair stream authentication refused: {Code} {Message}",
                    authenticated?.ErrorCode, authenticated?.ErrorMessage);
                socket.Close();
                return false;
            }

            _logger.LogInformation("Betfair stream authenticated, connections available {Available}",
                authenticated.ConnectionsAvailable);

            _ready = true;
            SetLink(StockLink.Open);
            // The heartbeat belongs to this socket. Its loop ends once the socket is replaced or
            // the connection stops being ready.
            _ = Task.Run(() => HeartbeatAsync(socket, _life.Token));
            return true;
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
        {
            _logger.LogWarning("Betfair stream connect failed: {Error}", ex.Message);
            Faulted?.Invoke(ex);
            socket.Close();
            return false;
        }
    }

    private async Task<bool> SubscribeCurrentAsync(CancellationToken ct)
    {
        // With no markets nothing is sent, and the result counts as success so that an orders-only
        // reconnect can carry on.
        if (_markets.Count == 0) return true;

        var id = NextId();
        // The whole set goes every time, so markets added earlier are asked for again along with
        // the new ones.
        var bytes = JsonSerializer.SerializeToUtf8Bytes(new MarketSubscriptionRequest
        {
            Id = id,
            MarketFilter = new StreamMarketFilter { MarketIds = _markets.ToList() },
            MarketDataFilter = new MarketDataFilter { Fields = Fields },
        }, BetfairStreamJsonContext.Default.MarketSubscriptionRequest);

        var answer = await AskAsync(id, bytes, ct);
        if (answer?.StatusCode == BetfairStreamStatusCode.Success)
        {
            _logger.LogInformation("Betfair stream subscribed to {Count} markets", _markets.Count);
            return true;
        }

        _logger.LogWarning("Betfair stream subscription refused: {Code} {Message}",
            answer?.ErrorCode, answer?.ErrorMessage);
        return false;
    }

    private async Task<bool> SubscribeOrdersCurrentAsync(CancellationToken ct)
    {
        // Same rule for orders: nothing to ask for counts as success.
        if (!_orders) return true;

        var id = NextId();
        var bytes = JsonSerializer.SerializeToUtf8Bytes(new OrderSubscriptionRequest { Id = id },
            BetfairStreamJsonContext.Default.OrderSubscriptionRequest);

        var answer = await AskAsync(id, bytes, ct);
        if (answer?.StatusCode == BetfairStreamStatusCode.Success)
        {
            _logger.LogInformation("Betfair stream subscribed to orders");
            return true;
        }

        _logger.LogWarning("Betfair order subscription refused: {Code} {Message}",
            answer?.ErrorCode, answer?.ErrorMessage);
        return false;
    }

    private async Task<StreamMessage?> AskAsync(int id, byte[] payload, CancellationToken ct)
    {
        var answer = new TaskCompletionSource<StreamMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
        // The request is registered before it is sent, so an answer that arrives before the await
        // still finds its entry.
        _pending[id] = answer;

        try
        {
            var socket = _socket;
            // A missing socket or a failed send returns null, which callers treat the same as a
            // refusal.
            if (socket is null || !await socket.SendAsync(payload, ct)) return null;
            return await answer.Task.WaitAsync(AnswerTimeout, ct);
        }
        catch (TimeoutException)
        {
            _logger.LogWarning("Betfair stream did not answer request {Id}", id);
            return null;
        }
        catch (System.IO.IOException)
        {
            _logger.LogWarning("Betfair stream closed before answering request {Id}", id);
            return null;
        }
        finally
        {
            // The entry goes whatever the outcome, so an answer that comes back too late finds
            // nothing in OnLine and is dropped.
            _pending.TryRemove(id, out _);
        }
    }

    private async Task HeartbeatAsync(BetfairSocket socket, CancellationToken ct)
    {
        try
        {
            while (!ct.IsCancellationRequested && ReferenceEquals(socket, _socket) && _ready)
            {
                await Task.Delay(HeartbeatEvery, ct);

                // Silence is the same as a drop and needs the same recovery.
                if (DateTime.UtcNow - socket.LastInbound > Silence)
                {
                    _logger.LogWarning("Betfair stream silent for {Seconds}s, dropping it", Silence.TotalSeconds);
                    socket.Close();
                    return;
                }

                var bytes = JsonSerializer.SerializeToUtf8Bytes(
                    new HeartbeatRequest { Id = NextId() }, BetfairStreamJsonContext.Default.HeartbeatRequest);
                await socket.SendAsync(bytes, ct);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    private void OnLine(ReadOnlySequence<byte> line)
    {
        StreamMessage? message;
        try
        {
            var reader = new Utf8JsonReader(line);
            message = JsonSerializer.Deserialize(ref reader, BetfairStreamJsonContext.Default.StreamMessage);
        }
        catch (JsonException ex)
        {
            _logger.LogWarning("Betfair stream sent a line that is not JSON: {Error}", ex.Message);
            return;
        }

        if (message is null) return;

        switch (message.Op)
        {
            // No id of its own, sent once when the connection opens.
            case "connection":
                _hello?.TrySetResult(message);
                break;

            // A status answers the request carrying its id; one without an id is
            // something nothing was waiting for.
            case "status":
                // A status whose id has no waiting entry is only logged, if it reports a failure.
                if (message.Id is { } id && _pending.TryGetValue(id, out var answer))
                    answer.TrySetResult(message);

                if (message.StatusCode != BetfairStreamStatusCode.Success)
                    _logger.LogWarning("Betfair stream status {Code} {Message} closed={Closed}",
                        message.ErrorCode, message.ErrorMessage, message.ConnectionClosed);
                break;

            case "mcm":
                // Heartbeat messages carry no changes.
                if (message.Ct == "HEARTBEAT") break;

                if (message.Mc is { Count: > 0 } changes)
                {
                    var receivedAt = _socket?.ReceivedTime;
                    // Every market change in one message gets the same publish time and receive
                    // time.
                    foreach (var change in changes) MarketChanged?.Invoke(change, message.Pt, receivedAt);
                }
                break;

            case "ocm":
                if (message.Ct == "HEARTBEAT") break;

                if (message.Oc is { Count: > 0 } orderChanges)
                {
                    // Pt is milliseconds since the Unix epoch, so 1500 becomes 1.5 s after it.
                    var at = message.Pt is { } milliseconds
                        ? DateTimeOffset.FromUnixTimeMilliseconds(milliseconds)
                        : (DateTimeOffset?)null;

                    foreach (var change in orderChanges) OrderChanged?.Invoke(change, at);
                }
                break;
        }
    }

    /// <summary>
    /// The connection dropping: every request still waiting on it fails, and then it
    /// is put back without waiting to be asked.
    /// </summary>
    private void OnClosed(BetfairSocket socket)
    {
        // A socket that has already been replaced can still report its close, and that must not
        // mark the current connection down.
        if (!ReferenceEquals(socket, _socket)) return;

        _ready = false;
        _hello?.TrySetException(new System.IO.IOException("Betfair stream closed"));
        // Requests still waiting fail at once with an IOException instead of sitting out the 15 s
        // answer timeout.
        foreach (var pending in _pending.Values) pending.TrySetException(new System.IO.IOException("Betfair stream closed"));

        SetLink(StockLink.Closed);

        // A client that was never asked for anything stays closed and does not reconnect.
        if (!_disposed && (_markets.Count > 0 || _orders)) _ = ReconnectAsync();
    }

    /// <summary>
    /// One connection putting itself back, once. Every caller asks through the same gate,
    /// and the connection may already be back by the time the gate opens, in which case
    /// there is nothing left to do.
    /// </summary>
    private async Task ReconnectAsync()
    {
        // Only one reconnect loop runs at a time; a drop that happens while a loop is already
        // running returns here and leaves that loop to finish.
        if (Interlocked.Exchange(ref _reconnecting, 1) != 0) return;

        try
        {
            for (var attempt = 0; !_disposed; attempt++)
            {
                // The wait comes before every attempt, the first one included. Attempt 0 waits 1
                // s, attempt 3 waits 8 s, and attempt 5 and every attempt after it wait 30 s.
                await Task.Delay(TimeSpan.FromSeconds(BackOffSeconds[Math.Min(attempt, BackOffSeconds.Length - 1)]), _life.Token);
                await _gate.WaitAsync(_life.Token);
                try
                {
                    // Steps run in order: connect, then markets, then orders. Any step that
                    // returns false sends the loop round again with a longer wait.
                    if (await EnsureAsync(_life.Token)
                        && await SubscribeCurrentAsync(_life.Token)
                        && await SubscribeOrdersCurrentAsync(_life.Token))
                    {
                        _logger.LogInformation("Betfair stream back after {Attempts} attempts", attempt + 1);
                        return;
                    }
                }
                finally
                {
                    _gate.Release();
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            Volatile.Write(ref _reconnecting, 0);
        }
    }

    private void SetLink(StockLink link)
    {
        // Repeating the current state raises no event.
        if (Link == link) return;
        Link = link;
        LinkChanged?.Invoke(link);
    }

    /// <summary>
    /// Ids start at 1. The increment is atomic because the heartbeat task takes ids alongside the
    /// callers.
    /// </summary>
    private int NextId() => Interlocked.Increment(ref _ids);

    public void Dispose()
    {
        if (_disposed) return;
        _disposed = true;
        // Cancelling first stops the heartbeat and any reconnect wait before the socket is
        // disposed.
        _life.Cancel();
        _socket?.Dispose();
        _life.Dispose();
    }
}
