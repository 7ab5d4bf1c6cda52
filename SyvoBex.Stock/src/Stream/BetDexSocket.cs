/*
 * Adds token authentication and a replayable list of subscription frames to the base socket. After
 * each connect, AfterConnected clears the authenticated flag and sends an auth frame if a token is
 * set. When an incoming buffer first contains the bytes AuthenticationUpdate, the flag is set and
 * every stored subscription is resent. Subscriptions added while the socket is authenticated and
 * connected are sent at once and also kept, so each later reconnect replays them.
 */
using System.Buffers;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace SyvoBex.Stock.Stream;

public sealed class BetDexSocket : FastWebCoreSocket
{
    private string? _accessToken;
    private volatile bool _authenticated;
    /// <summary>
    /// Guards the token and the subscription list, which callers write and the connect and receive
    /// paths read.
    /// </summary>
    private readonly object _lock = new();
    /// <summary>
    /// Holds pre-serialized subscribe frames; the shown code only adds to it, so entries accumulate
    /// for replay.
    /// </summary>
    private readonly List<byte[]> _subscriptions = new();

    public BetDexSocket(FastWebOptions option, FastWebStats stats) : base(option, stats) { }

    public void SetAccessToken(string token)
    {
        lock (_lock)
            _accessToken = token;
    }

    public void AddSubscription(
        string subscriptionType,
        IReadOnlyList<string> subscriptionIds)
    {
        var frame = new BetDexSubscribeFrame
        {
            SubscriptionType = subscriptionType,
            SubscriptionIds = subscriptionIds
        };

        var bytes = JsonSerializer.SerializeToUtf8Bytes(
            frame, BetDexStreamJsonContext.Default.BetDexSubscribeFrame);

        lock (_lock)
            _subscriptions.Add(bytes);

        // Otherwise the frame waits in the list until authentication flushes it.
        if (_authenticated && Status == FastWebStatus.Connected)
            SendMessage(bytes);
    }

    public override void AfterConnected(CancellationToken token)
    {
        _authenticated = false;

        string? accessToken;
        lock (_lock)
            accessToken = _accessToken;

        if (!string.IsNullOrEmpty(accessToken))
        {
            SendMessage(JsonSerializer.SerializeToUtf8Bytes(
                new BetDexAuthFrame { AccessToken = accessToken! },
                BetDexStreamJsonContext.Default.BetDexAuthFrame));
        }
    }

    protected override void ProcessRawBuffer(ReadOnlySpan<byte> span)
    {
        // Matches raw bytes instead of parsing JSON, and skips the check once authenticated; the
        // buffer is forwarded either way.
        if (!_authenticated &&
            span.IndexOf("AuthenticationUpdate"u8) >= 0)
        {
            _authenticated = true;
            FlushSubscriptions();
        }

        OnMessageEvent(span);
    }

    private void FlushSubscriptions()
    {
        byte[][] snapshot;
        lock (_lock)
            snapshot = _subscriptions.ToArray();

        foreach (var frame in snapshot)
            SendMessage(frame);
    }
}
