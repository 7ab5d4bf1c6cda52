using System.Collections.Concurrent;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Stream;

// Betfair's market streaming endpoint: one long-lived socket, and a live book pushed for every
// market subscribed to on it.
//
// One socket here carries every market being watched together, and after a reconnect the whole
// set is subscribed again on the new socket.
public sealed class BetfairStreamClient : IDisposable
{
    private static readonly TimeSpan AnswerTimeout = TimeSpan.FromSeconds(15);
    private static readonly TimeSpan HeartbeatEvery = TimeSpan.FromSeconds(10);

    // nothing at all arriving for this long means the stream is broken rather than quiet
    private static readonly TimeSpan Silence = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Waits run 1, 2, 4, 8, 15, then 30 seconds for every later attempt.
    /// </summary>
    private static readonly int[] BackOffSeconds = [1, 2, 4, 8, 15, 30];

    // Normal market book, which is what prices are taken from. The definition is asked for with
    // every update: the stream delivers only what changed, and the only record of the market's own
    // status and result is in it.
    private static readonly List<string> Fields = ["EX_ALL_OFFERS", "EX_TRADED", "EX_MARKET_DEF", "EX_LTP"];

    private readonly string _appKey;
    private readonly Func<string?> _session;
    private readonly ILogger _logger;
    /// <summary>
    /// Connecting, subscribing and reconnecting all run under this, one at a time.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);

    private BetfairSocket? _socket;
    /// <summary>
    /// Completed by the server's first "connection" message on the new socket.
    /// </summary>
    private TaskCompletionSource<StreamMessage>? _hello;
    private bool _ready;
    private int _ids;        // the answer for subscribing is matched back to it by id
    private int _reconnecting;
    private bool _disposed;

    private readonly ConcurrentDictionary<int, TaskCompletionSource<StreamMessage>> _pending = new();
    /// <summary>
    /// Markets are only ever added, so each reconnect resubscribes every market seen so far.
    /// </summary>
    private readonly HashSet<string> _markets = new();
    private bool _orders;
    private readonly CancellationTokenSource _life = new();

    public StockLink Link { get; private set; } = StockLink.Open;

    public event Action<StockLink>? LinkChanged;
    public event Action<MarketChange, DateTimeOffset?>? MarketChanged;
    public event Action<Exception>? Faulted;
    public event Action<OrderMarketChange, DateTimeOffset?>? OrderChanged;

    public BetfairStreamClient(string appKey, Func<string?> session, ILogger logger)
    {
        _appKey = appKey;
        _session = session;
        _logger = logger;
    }

    // false if the stream could not be opened or Betfair refused the order subscription
    public async Task<bool> SubscribeOrdersAsync(CancellationToken ct = default)
    {
        await _gate.WaitAsync(ct);
        try
        {
            // Set before connecting, so a reconnect after a failure here still subscribes orders.
            _orders = true;
            if (!await EnsureAsync(ct)) return false;
            return await SubscribeOrdersCurrentAsync(ct);
        }
        finally { _gate.Release(); }
    }

    private async Task<bool> SubscribeOrdersCurrentAsync(CancellationToken ct)
    {
        // Nothing to do when orders were never asked for, which counts as success in a reconnect.
        if (!_orders) return true;

        var id = NextId();
        var reply = await AskAsync(id, JsonSerializer.SerializeToUtf8Bytes(
            new OrderSubscriptionRequest { Id = id }, BetfairStreamJsonContext.Default.OrderSubscriptionRequest), ct);

        if (reply?.StatusCode == "SUCCESS")
        {
            _logger.LogInformation("Betfair stream subscribed to orders");
            return true;
        }

        _logger.LogWarning("Betfair order subscription refused: {Code} {Message}",
            reply?.ErrorCode, reply?.ErrorMessage);
        return false;
    }

    // Sends one subscription naming every market that should be held on this socket. Repeating the
    // call with a wider set is the way to add a market to it.
    public async Task<bool> SubscribeAsync(IEnumerable<string> marketIds, CancellationToken ct = default)
    {
        await _gate.WaitAsync(ct);
        try
        {
            // Added before connecting, so a failed call still leaves them for the next reconnect.
            foreach (var id in marketIds) _markets.Add(id);

            if (!await EnsureAsync(ct)) return false;
            return await SubscribeCurrentAsync(ct);
        }
        finally { _gate.Release(); }
    }

    private async Task<bool> SubscribeCurrentAsync(CancellationToken ct)
    {
        // An empty set counts as success and sends nothing.
        if (_markets.Count == 0) return true;

        var id = NextId();
        var bytes = JsonSerializer.SerializeToUtf8Bytes(
            new MarketSubscriptionRequest
            {
                Id = id,
                MarketFilter = new StreamMarketFilter { MarketIds = _markets.ToList() },
                MarketDataFilter = new MarketDataFilter { Fields = Fields }
            }, BetfairStreamJsonContext.Default.MarketSubscriptionRequest);

        var reply = await AskAsync(id, bytes, ct);
        if (reply?.StatusCode == "SUCCESS")
        {
            _logger.LogInformation("Betfair stream subscribed to {Count} markets", _markets.Count);
            return true;
        }

        _logger.LogWarning("Betfair stream subscription refused: {Code} {Message}",
            reply?.ErrorCode, reply?.ErrorMessage);
        return false;
    }

    // Connects and authenticates, unless that is already done. Called with the gate held.
    private async Task<bool> EnsureAsync(CancellationToken ct)
    {
        if (_ready) return true;
        if (_disposed) return false;

        var token = _session();
        if (string.IsNullOrEmpty(token))
        {
            _logger.LogWarning("Betfair stream has no session token");
            return false;
        }

        // Degraded marks that a reconnect is under way after a drop.
        if (Link == StockLink.Disconnected) SetLink(StockLink.Degraded);

        var socket = new BetfairSocket(_logger);
        // Runs continuations off the read thread, so awaiting code never blocks reading the next
        // line.
        _hello = new TaskCompletionSource<StreamMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
        socket.Line += OnLine;
        // The handler holds this socket, so a late close of an old one can be told apart.
        socket.Closed += () => OnClosed(socket);
        // Set before opening, so the hello and the replies from this socket are matched to it.
        _socket = socket;

        try
        {
            await socket.OpenAsync("stream-api.betfair.com", 443, ct);

            // The server speaks first; authentication is only sent after its hello, within 15
            // seconds.
            var hello = await _hello.Task.WaitAsync(AnswerTimeout, ct);
            _logger.LogInformation("Betfair stream connected {ConnectionId}", hello.ConnectionId);

            var id = NextId();
            var auth = JsonSerializer.SerializeToUtf8Bytes(
                new AuthenticationRequest { Id = id, AppKey = _appKey, Session = token },
                BetfairStreamJsonContext.Default.AuthenticationRequest);

            var reply = await AskAsync(id, auth, ct);
            if (reply?.StatusCode != "SUCCESS")
            {
                _logger.LogWarning("Betfair stream authentication refused: {Code} {Message}",
                    reply?.ErrorCode, reply?.ErrorMessage);
                socket.Close();
                return false;
            }

            _logger.LogInformation("Betfair stream authenticated, connections available {Available}",
                reply.ConnectionsAvailable);

            _ready = true;
            SetLink(StockLink.Open);
            _ = Task.Run(() => HeartbeatAsync(socket, _life.Token));
            return true;
        }
        catch (Exception e) when (e is not OperationCanceledException || !ct.IsCancellationRequested)
        {
            _logger.LogWarning("Betfair stream connect failed: {Error}", e.Message);
            Faulted?.Invoke(e);
            socket.Close();
            return false;
        }
    }

    // Answers come back on the one socket, matched to the request by its id. Nothing is ever
    // sent twice to find out what happened to it.
    private async Task<StreamMessage?> AskAsync(int id, byte[] payload, CancellationToken ct)
    {
        var answer = new TaskCompletionSource<StreamMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Registered before sending, so an answer that arrives very fast still finds its waiter.
        _pending[id] = answer;
        try
        {
            var socket = _socket;
            if (socket is null || !await socket.SendAsync(payload, ct)) return null;
            // A socket close fails this with IOException, which reaches the caller rather than
            // returning null.
            return await answer.Task.WaitAsync(AnswerTimeout, ct);
        }
        catch (TimeoutException)
        {
            _logger.LogWarning("Betfair stream did not answer request {Id}", id);
            return null;
        }
        finally
        {
            _pending.TryRemove(id, out _);
        }
    }

    // The heartbeat sends almost nothing, but it keeps the connection in use while no book
    // changes, and a connection that has gone silent is dropped here.
    private async Task HeartbeatAsync(BetfairSocket socket, CancellationToken ct)
    {
        try
        {
            // Stops once a newer socket replaces this one or the link is no longer ready.
            while (!ct.IsCancellationRequested && ReferenceEquals(socket, _socket) && _ready)
            {
                await Task.Delay(HeartbeatEvery, ct);

                // With heartbeats every 10 seconds, a 30-second silence spans about three
                // unanswered heartbeats.
                if (DateTime.UtcNow - socket.LastInbound > Silence)
                {
                    _logger.LogWarning("Betfair stream silent for {Seconds}s, dropping it", Silence.TotalSeconds);
                    socket.Close();
                    return;
                }

                var id = NextId();
                var bytes = JsonSerializer.SerializeToUtf8Bytes(
                    new HeartbeatRequest { Id = id }, BetfairStreamJsonContext.Default.HeartbeatRequest);
                // A failed send is ignored here; the socket closes itself and the close starts a
                // reconnect.
                await socket.SendAsync(bytes, ct);
            }
        }
        catch (OperationCanceledException) { }
    }

    private void OnLine(System.Buffers.ReadOnlySequence<byte> line)
    {
        StreamMessage? message;
        try
        {
            var reader = new Utf8JsonReader(line);
            message = JsonSerializer.Deserialize(ref reader, BetfairStreamJsonContext.Default.StreamMessage);
        }
        catch (JsonException e)
        {
            _logger.LogWarning("Betfair stream sent a line that is not JSON: {Error}", e.Message);
            return;
        }

        if (message is null) return;

        switch (message.Op)
        {
            case "connection": // the first thing a fresh connection says
                // Null after no connect; TrySet ignores a repeated hello.
                _hello?.TrySetResult(message);
                return;

            case "status":
                // A reply with no matching waiter, such as one after a timeout, is dropped.
                if (message.Id is { } answered && _pending.TryGetValue(answered, out var tcs))
                    tcs.TrySetResult(message);
                if (message.StatusCode != "SUCCESS")
                    _logger.LogWarning("Betfair stream status {Code} {Message} closed={Closed}",
                        message.ErrorCode, message.ErrorMessage, message.ConnectionClosed);
                return;

            case "mcm": // a market changed

                // Heartbeat pushes carry no changes and are not passed on.
                if (message.Ct == "HEARTBEAT" || message.Mc is not { Count: > 0 } markets) return;

                // Publish time is epoch milliseconds; null when the message has none.
                var pushedAt = message.Pt is { } pt ? DateTimeOffset.FromUnixTimeMilliseconds(pt) : (DateTimeOffset?)null;
                foreach (var market in markets)
                    MarketChanged?.Invoke(market, pushedAt);
                return;

            case "ocm": // an order changed

                if (message.Ct == "HEARTBEAT" || message.Oc is not { Count: > 0 } orders) return;

                var orderPushedAt = message.Pt is { } opt ? DateTimeOffset.FromUnixTimeMilliseconds(opt) : (DateTimeOffset?)null;
                foreach (var order in orders)
                    OrderChanged?.Invoke(order, orderPushedAt);
                return;
        }
    }

    private void OnClosed(BetfairSocket socket)
    {
        // Only the current socket may clear state; an old one closing late would otherwise tear
        // down a good link.
        if (!ReferenceEquals(socket, _socket)) return; // an old socket finishing late

        _ready = false;
        // Fails every waiting request at once instead of letting each wait out its timeout.
        _hello?.TrySetException(new IOException("Betfair stream closed"));
        foreach (var tcs in _pending.Values)
            tcs.TrySetException(new IOException("Betfair stream closed"));

        SetLink(StockLink.Disconnected);

        // only reconnect when something was subscribed; otherwise the next subscribe connects itself
        if (!_disposed && (_markets.Count > 0 || _orders)) _ = ReconnectAsync();
    }

    private async Task ReconnectAsync()
    {
        // Only one reconnect loop runs at a time; further closes while it runs do nothing.
        if (Interlocked.Exchange(ref _reconnecting, 1) != 0) return;
        try
        {
            var attempt = 0;
            while (!_disposed)
            {
                var wait = BackOffSeconds[Math.Min(attempt, BackOffSeconds.Length - 1)];
                await Task.Delay(TimeSpan.FromSeconds(wait), _life.Token);

                // under the gate, so a reconnect does not touch the markets the consumer is
                // subscribing at the same moment
                await _gate.WaitAsync(_life.Token);
                try
                {
                    // Orders are resubscribed only after markets succeed; any failure retries the
                    // whole chain after the next wait.
                    if (await EnsureAsync(_life.Token) &&
                        await SubscribeCurrentAsync(_life.Token) &&
                        await SubscribeOrdersCurrentAsync(_life.Token))
                    {
                        _logger.LogInformation("Betfair stream back after {Attempts} attempts", attempt + 1);
                        return;
                    }
                }
                catch (IOException e)
                {
                    _logger.LogWarning("Betfair stream closed during reconnect: {Error}", e.Message);
                }
                finally { _gate.Release(); }

                attempt++;
            }
        }
        catch (OperationCanceledException) { }
        finally { Volatile.Write(ref _reconnecting, 0); }
    }

    private void SetLink(StockLink link)
    {
        // Listeners hear only real changes.
        if (Link == link) return;
        Link = link;
        LinkChanged?.Invoke(link);
    }

    /// <summary>
    /// Ids start at 1 and rise across every socket, so an answer from an old socket cannot match a
    /// new request.
    /// </summary>
    private int NextId() => Interlocked.Increment(ref _ids);

    public void Dispose()
    {
        if (_disposed) return;
        _disposed = true;
        _life.Cancel();
        // The socket is disposed after cancelling, so its close finds _disposed set and does not
        // reconnect.
        _socket?.Dispose();
        _life.Dispose();
    }
}
