using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;
using BetSx.Net;

namespace BetSx.Stock.Stream;

// SX's live stream is one authenticated WebSocket: the first client frame
// carries `{"connect":{token}}` and subscribing is a further client frame per
// channel. The token is fetched from the REST API on every connect, so the URL
// is resolved asynchronously in `GetConnectUriAsync`. One socket multiplexes
// every channel.
/// <summary>Streaming socket. Inherits the base receive loop / dispatch registry but does its own handshake (token fetch via GetConnectUriAsync, connect frame, line splitting).</summary>
public sealed class BetSxSocket : FastWebCoreSocket
{
    // {} = pong keep-alive.
    private static readonly byte[] Pong = "{}"u8.ToArray();

    private readonly BetSxRestClient _rest;
    private string? _token;
    private volatile bool _connected;
    private readonly object _lock = new();
    private readonly List<string> _channels = [];
    private readonly Dictionary<int, string> _pending = [];
    // Every subscribe gets an ack exchange of its own: SX may decline a single
    // channel while accepting the rest, and that must surface per channel.
    private readonly Dictionary<string, TaskCompletionSource<bool>> _acks = [];
    private int _nextId = 1;

    public BetSxSocket(FastWebOptions option, FastWebStats stats, BetSxRestClient rest) : base(option, stats)
    {
        _rest = rest;
    }

    // Fires on every successful handshake (initial and after a resume).
    public event Action? Connected;

    /// <summary>One WebSocket TEXT message into the line splitter.</summary>
    internal void Receive(ReadOnlySpan<byte> span)
    {
        ProcessRawBuffer(span);
    }

    // Every (re)connect needs a fresh token.
    protected override async ValueTask<string> GetConnectUriAsync()
    {
        var tokenResult = await _rest.FetchRealtimeTokenAsync();
        if (!tokenResult.IsSuccess || string.IsNullOrEmpty(tokenResult.Data))
            throw new InvalidOperationException(tokenResult.Error ?? "SX realtime token refused.");

        lock (_lock) _token = tokenResult.Data;
        return await base.GetConnectUriAsync();
    }

    /// <summary>Remember a channel; subscribed right away when a connection is live.</summary>
    public void AddChannel(string channel)
    {
        lock (_lock)
        {
            // A repeated channel keeps its existing ack and is not subscribed twice.
            if (_channels.Contains(channel)) return;
            _channels.Add(channel);
            _acks[channel] = NewAck();
        }

        // If the socket is open but the connect reply has not yet arrived, `FlushChannels` sends
        // this subscribe later.
        if (_connected && Status == FastWebStatus.Connected) SendSubscribe(channel);
    }

    public override void AfterConnected(CancellationToken token)
    {
        // Subscribes wait for the server's connect reply, which sets this flag and flushes every
        // remembered channel.
        _connected = false;
        string? connectToken;
        lock (_lock)
        {
            connectToken = _token;
            // Ids restart for every connection, and clearing `_pending` stops a late ack from the
            // old connection from matching a new subscribe.
            _nextId = 1;
            _pending.Clear();
            // An un-acked subscribe may have raced the drop: forget the stale
            // ack so `WaitSubscribedAsync` waits for the resubscribe.
            foreach (var channel in _channels)
                if (_acks[channel].Task.IsCompleted) _acks[channel] = NewAck();
        }

        if (string.IsNullOrEmpty(connectToken))
            return;

        SendMessage(JsonSerializer.SerializeToUtf8Bytes(
            new SxConnectFrame { Id = NextId(), Connect = new() { Token = connectToken } },
            BetSxSocketJsonContext.Default.SxConnectFrame));
    }

    // The server keeps the stream open with `{}` empty lines and stacks several
    // JSON replies into one TEXT message: cut the buffer on `\n` and hand each
    // reply to the router.
    protected override void ProcessRawBuffer(ReadOnlySpan<byte> span)
    {
        var remaining = span;
        while (remaining.Length > 0)
        {
            var lf = remaining.IndexOf((byte)'\n');
            if (lf < 0)
            {
                ProcessReply(remaining);
                return;
            }

            // Skipping `lf == 0` drops blank lines, so doubled newlines trigger no pong. For
            // example, `{}\n{"id":2}\n` yields two replies and the trailing newline ends the loop.
            if (lf > 0) ProcessReply(remaining[..lf]);
            remaining = remaining[(lf + 1)..];
        }
    }

    private void ProcessReply(ReadOnlySpan<byte> span)
    {
        // Any reply of at most two bytes counts as the `{}` keep-alive and is answered with a
        // pong. Replies are never empty because blank lines are skipped before this.
        if (span.Length <= 2)
        {
            SendMessage(Pong);
            return;
        }

        if (!_connected && span.IndexOf("\"error\""u8) >= 0)
        {
            Logger?.Error($"[SX][Connect] refused: {Encoding.UTF8.GetString(span)}");
            // The reconnect runs on the thread pool, not inline, so the receive loop is not
            // blocked by it.
            _ = Task.Run(TriggerReconnectAsync);
            return;
        }

        if (!_connected && span.IndexOf("\"connect\""u8) >= 0)
        {
            if (Logger?.Raw == true) Logger.Info("RAW WS ← connect reply");
            _connected = true;
            FlushChannels();
            Connected?.Invoke();
            return;
        }

        // Subscribe acks (`{"id":n,"subscribe":{}}`) settle `WaitSubscribedAsync`;
        // every reply is then passed on to the base dispatch.
        if (span.StartsWith("{\"id\":"u8)) Acknowledge(span);
        OnMessageEvent(span);
    }

    /// <summary>Resolves when the channel's subscribe is acked, false if it times out or is refused.</summary>
    public async Task<bool> WaitSubscribedAsync(string channel, TimeSpan timeout)
    {
        Task<bool> ack;
        lock (_lock)
        {
            if (!_acks.TryGetValue(channel, out var source)) return false;
            ack = source.Task;
        }

        // A timeout returns false but leaves the ack pending, so a later call can still see it
        // settle. A refusal also yields false.
        return await Task.WhenAny(ack, Task.Delay(timeout)) == ack && ack.Result;
    }

    private void Acknowledge(ReadOnlySpan<byte> span)
    {
        using var doc = JsonDocument.Parse(span.ToArray());
        var root = doc.RootElement;
        if (!root.TryGetProperty("id", out var idProp) || !idProp.TryGetInt32(out var id)) return;

        string channel;
        TaskCompletionSource<bool>? ack = null;
        lock (_lock)
        {
            // Ids not in `_pending` are ignored. This covers the connect frame's id and ids from
            // before a reconnect.
            if (!_pending.Remove(id, out var resolved)) return;
            channel = resolved;
            _acks.TryGetValue(resolved, out ack);
        }

        if (root.TryGetProperty("error", out var errorProp))
        {
            Logger?.Error($"[SX][Subscribe] {channel} refused: {errorProp.GetRawText()}");
            ack?.TrySetResult(false);
        }
        else if (root.TryGetProperty("subscribe", out _))
        {
            ack?.TrySetResult(true);
        }
    }

    /// <summary>
    /// Asynchronous continuations keep waiters from running inline on the receive path when the ack
    /// is set.
    /// </summary>
    private static TaskCompletionSource<bool> NewAck() =>
        new(TaskCreationOptions.RunContinuationsAsynchronously);

    private void FlushChannels()
    {
        string[] channels;
        // Take a snapshot so the sends run outside the lock.
        lock (_lock) channels = _channels.ToArray();

        foreach (var channel in channels) SendSubscribe(channel);
    }

    private void SendSubscribe(string channel)
    {
        if (Logger?.Raw == true) Logger.Info($"RAW WS → subscribe {channel}");

        var id = NextId();
        // The id is registered before sending, so an ack that arrives at once still finds its
        // channel.
        lock (_lock) _pending[id] = channel;

        SendMessage(JsonSerializer.SerializeToUtf8Bytes(
            new SxSubscribeFrame { Id = id, Subscribe = new() { Channel = channel } },
            BetSxSocketJsonContext.Default.SxSubscribeFrame));
    }

    private int NextId()
    {
        lock (_lock) return _nextId++;
    }
}
