/*
 * Keeps one client WebSocket connection alive for a subclass that parses its frames. ConnectAsync
 * opens the socket under a lock, then starts two loops: a receive loop that rebuilds each message
 * in a pooled buffer and hands it to ProcessRawBuffer, and an optional heartbeat loop that aborts
 * a silent socket. Outgoing payloads go through an unbounded channel, drained by one send loop
 * started in the constructor, which drops them while the socket is not open. A dropped connection
 * while Active leads to TriggerReconnectAsync, which retries with growing delays until a connect
 * succeeds or Dispose clears Active.
 */
using System;
using System.Buffers;
using System.Net.WebSockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using GalmeLia.Net.Sockets.Models;
using Timer=System.Threading.Timer;

namespace GalmeLia.Net.Sockets;

public delegate void MessageEventHandler(ReadOnlySpan<byte> payload);

public delegate void StatusEventHandler(FastWebStatus status);


public abstract class FastWebCoreSocket
{
    private ClientWebSocket? _ws;
    protected FastWebLogger? Logger;

    private readonly FastWebOptions _option;
    private readonly FastWebStats _stats;

    /// <summary>
    /// Unbounded, so SendMessage never blocks or fails for lack of room, and the single reader in
    /// SendLoopAsync sends payloads in write order.
    /// </summary>
    private readonly Channel<byte[]> _sendQueue = Channel.CreateUnbounded<byte[]>();

    /// <summary>
    /// Delay in seconds for each reconnect attempt; attempts past the last entry keep using 30.
    /// </summary>
    private readonly int[] _backOffSeconds = [1, 2, 4, 8, 15, 30];

    /// <summary>
    /// Serialises ConnectAsync, while the reconnect semaphore separately allows only one reconnect
    /// loop at a time.
    /// </summary>
    private readonly SemaphoreSlim _connectionLock = new(1, 1);
    private readonly SemaphoreSlim _reconnectSemaphore = new(1, 1);

    /// <summary>
    /// Active means a connection is wanted; the receive, heartbeat and reconnect loops stop once it
    /// is false.
    /// </summary>
    protected bool Active;
    protected bool Disposing;

    /// <summary>
    /// Updated on each complete received message and read by the heartbeat loop to measure silence.
    /// </summary>
    private DateTimeOffset _lastMessageTime = DateTimeOffset.UtcNow;
    /// <summary>
    /// Replaced on each connect and cancelled by reconnect and Dispose, which ends that
    /// connection's heartbeat loop.
    /// </summary>
    private CancellationTokenSource _connectionCts = new();
    private FastWebStatus _status = FastWebStatus.Disconnected;

    public event MessageEventHandler? MessageEvent;
    public event StatusEventHandler? StatusEvent;

    public FastWebStatus Status
    {
        get => _status;
        private set
        {
            // Only real changes update stats, raise StatusEvent and log, so repeated Disconnected
            // assignments are silent.
            if (_status == value) return;
            _status = value;
            _stats.SetStatus(_status);
            StatusEvent?.Invoke(_status);
            Logger?.Info($"[CORE] Socket status changed: {_status}");
        }
    }

    /// <summary>
    /// Microseconds since the Unix epoch (UTC) at which the last complete message arrived.
    /// </summary>
    public long ReceivedTime { get; private set; }

    protected FastWebCoreSocket(FastWebOptions option, FastWebStats stats)
    {
        _option = option;
        _stats = stats;
        Logger = option.Logger;
        // The send loop runs for the object's whole lifetime, independent of any one connection.
        _ = Task.Run(SendLoopAsync);
    }

    public async Task<bool> ConnectAsync(CancellationToken ct = default)
    {
        if (Disposing) return false;
        // Fast path without the lock; Active is set before waiting so the loops and reconnect see
        // that a connection is wanted.
        if (_ws is { State: WebSocketState.Open }) return true;
        Active = true;

        await _connectionLock.WaitAsync(ct).ConfigureAwait(false);

        try
        {
            // Double-check after acquiring the lock
            if (_ws is { State: WebSocketState.Open })
                return true;

            Status = FastWebStatus.Connecting;

            // A fresh token source per connection, so cancelling it on reconnect stops only this
            // connection's loops.
            _connectionCts = new CancellationTokenSource();

            _ws = new ClientWebSocket
            {
                Options =
                {
                    KeepAliveInterval = _option.KeepAliveInterval,
                    KeepAliveTimeout  = _option.KeepAliveTimeout
                }
            };

            var uri = await GetConnectUriAsync().ConfigureAwait(false);
            Logger?.Info("[CORE] Uri=" + uri);
            _stats.SetConnectAttempt();
            await _ws.ConnectAsync(new Uri(uri), ct).ConfigureAwait(false);
            _stats.SetConnectSuccess();

            _lastMessageTime = DateTimeOffset.UtcNow;
            Status = FastWebStatus.Connected;

            // The loop is given this specific socket instance, so an old loop keeps reading its
            // own socket rather than a replacement later assigned to _ws.
            _ = Task.Run(() => ReceiveLoopAsync(_ws), _connectionCts.Token);

            if (_option.HeartbeatOptions.Enabled)
                _ = Task.Run(() => HeartbeatLoopAsync(_connectionCts.Token), _connectionCts.Token);
            
            // Called synchronously while the connection lock is still held.
            AfterConnected(_connectionCts.Token);

            return true;
        }
        catch (WebSocketException ex)
        {
            Status = FastWebStatus.Disconnected;
            _stats.SetConnectFailure();
            Logger?.Error("[CORE][Connect] WebSocket handshake failed", ex);
            // Not awaited; when this runs inside an active reconnect loop the reconnect semaphore
            // is already held, so the call returns at once and that loop retries.
            _ = TriggerReconnectAsync();
            return false;
        }
        catch (Exception ex)
        {
            Status = FastWebStatus.Disconnected;
            _stats.SetConnectFailure();
            Logger?.Error("[CORE][Connect] Connect failed", ex);
            _ = TriggerReconnectAsync();
            return false;
        }
        finally
        {
            _connectionLock.Release();
        }
    }

    public virtual void AfterConnected(CancellationToken token)
    {
    }

    protected virtual ValueTask<string> GetConnectUriAsync()
    {
        return ValueTask.FromResult(_option.Uri);
    }

    /// <summary>
    /// Queued whatever the connection state; the send loop drops the payload if the socket is not
    /// open when it is dequeued.
    /// </summary>
    public void SendMessage(byte[] payload)
    {
        if (!Disposing)
            _sendQueue.Writer.TryWrite(payload);
    }

    private async Task SendLoopAsync()
    {
        await foreach (var payload in _sendQueue.Reader.ReadAllAsync())
        {
            var ws = _ws;
            // Snapshot of the current socket; dropped messages are not kept for a later
            // connection.
            if (ws is not { State: WebSocketState.Open })
            {
                Logger?.Info("[CORE][Send] WS closed, message dropped.");
                continue;
            }

            try
            {
                if (_option.Verbose)
                    Logger?.Info("[TX] " + Redact(payload));
                // Every payload is sent as a single, complete text frame.
                await _ws.SendAsync(new ArraySegment<byte>(payload), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Logger?.Error("[CORE][Send] Send failed", ex);
            }
        }
    }
    
    private async Task ReceiveLoopAsync(ClientWebSocket currentWs)
    {
        // Initial rent size; the buffer can double while it is under 64 times this, which is 8
        // MiB.
        const int maxBufferSize = 128 * 1024;
        var buffer = ArrayPool<byte>.Shared.Rent(maxBufferSize);
        var offset = 0;
        try
        {
            while (currentWs.State == WebSocketState.Open && Active)
            {
                // Grows only when a partial message has filled the buffer, copying the bytes
                // already received into the larger array.
                if (offset == buffer.Length && buffer.Length < (maxBufferSize << 6))
                {
                    var newBuffer = ArrayPool<byte>.Shared.Rent(buffer.Length * 2);
                    Buffer.BlockCopy(buffer, 0, newBuffer, 0, offset);
                    ArrayPool<byte>.Shared.Return(buffer);
                    buffer = newBuffer;
                }

                var result = await currentWs.ReceiveAsync(
                    new ArraySegment<byte>(buffer, offset, buffer.Length - offset),
                    CancellationToken.None);

                if (result.MessageType == WebSocketMessageType.Close)
                    break;

                offset += result.Count;

                if (result.EndOfMessage)
                {
                    var recvTime = DateTime.UtcNow;
                    // One tick is 100 ns, so dividing by 10 gives microseconds: one second after
                    // the epoch is 10,000,000 ticks, giving 1,000,000.
                    ReceivedTime = (recvTime.Ticks - DateTime.UnixEpoch.Ticks) / 10; // us
                    _lastMessageTime = recvTime;
                    _stats.RecordFrame(offset);
                    if (_option.Verbose) Logger?.Info("[RX] " + Trunc(buffer, offset));
                    // The span is only valid during this call, because the buffer is reused from
                    // offset 0 for the next message.
                    ProcessRawBuffer(new ReadOnlySpan<byte>(buffer, 0, offset));
                    offset = 0;
                }
            }
        }
        catch (Exception ex)
        {
            if (Disposing)
                Logger?.Info("[CORE][ReceiveLoop] Receive stopped by dispose: " + ex.Message);
            else
                Logger?.Error("[CORE][ReceiveLoop] Receive failed", ex);

            Status = FastWebStatus.Disconnected;
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }

        // Reached after a close frame, a non-open state, Active turning false or an exception;
        // reconnect only if a connection is still wanted.
        if (Active && !Disposing)
        {
            Status = FastWebStatus.Disconnected;
            _ = TriggerReconnectAsync();
        }
    }

    public async Task TriggerReconnectAsync()
    {
        // Only allow one reconnect process at a time
        if (!await _reconnectSemaphore.WaitAsync(0))
            return;

        try
        {
            Logger?.Info("[CORE][Reconnect] Starting backOff reconnect...");
            var attempt = 0;
            while (Active && !Disposing)
            {
                // Drops the old socket and cancels its token, stopping the previous heartbeat loop
                // before the delay.
                _ws?.Dispose();
                await _connectionCts.CancelAsync();
                Status = FastWebStatus.Disconnected;
                // Attempt 0 waits 1 s, attempt 3 waits 8 s, and attempt 5 or later waits 30 s.
                await Task.Delay(_backOffSeconds[Math.Min(attempt, _backOffSeconds.Length - 1)] * 1000);
                Logger?.Info($"[CORE][Reconnect] attempt #{attempt + 1}");
                if (await ConnectAsync(CancellationToken.None))
                {
                    Status = FastWebStatus.Connected;
                    return;
                }

                attempt++;
            }
        }
        finally
        {
            _reconnectSemaphore.Release();
        }
    }

    private async Task HeartbeatLoopAsync(CancellationToken token)
    {
        try
        {
            while (Active && !Disposing && !token.IsCancellationRequested)
            {
                await Task.Delay(_option.HeartbeatOptions.Interval, token).ConfigureAwait(false);
                // Silence is the time since the last complete received message, checked once per
                // Interval.
                if (DateTimeOffset.UtcNow - _lastMessageTime > _option.HeartbeatOptions.SilenceTimeout)
                {
                    if (_ws?.State == WebSocketState.Open)
                    {
                        _stats.SetHeartbeatTimeout();
                        Logger?.Info("[CORE][Heartbeat] Silence timeout → forcing reconnect");
                        // Aborting ends the receive loop, which then starts the reconnect while
                        // Active.
                        _ws?.Abort();
                        Status = FastWebStatus.Disconnected;
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// Status is set before Disposing so the change is still reported; clearing Active stops all
    /// loops.
    /// </summary>
    public void Dispose()
    {
        if (Disposing) return;
        Status = FastWebStatus.Disconnected;
        Disposing = true;
        Active = false;

        try { _connectionCts.Cancel(); }
        catch { }

        // Blocks until the close frame is sent; failures are ignored so disposal continues.
        try { _ws?.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Disposing", CancellationToken.None).GetAwaiter().GetResult(); }
        catch { }

        _ws?.Dispose();
        _connectionLock.Dispose();
        _reconnectSemaphore.Dispose();
    }

    /// <summary>
    /// Called with each complete message; the span must not be kept past the call.
    /// </summary>
    protected abstract void ProcessRawBuffer(ReadOnlySpan<byte> span);

    protected virtual void OnMessageEvent(ReadOnlySpan<byte> payload)
    {
        MessageEvent?.Invoke(payload);
    }

    protected virtual void OnStatusEvent(FastWebStatus status)
    {
        StatusEvent?.Invoke(status);
    }

    private const int MaxLog = 2000;

    private static string Trunc(byte[] buffer, int length)
    {
        var lim = Math.Min(length, MaxLog);
        var s = Encoding.UTF8.GetString(buffer, 0, lim);
        // Example: a length of 2500 yields the first 2000 bytes decoded plus "…(+500B)".
        return length <= MaxLog ? s : s + $"…(+{length - MaxLog}B)";
    }

    private static readonly Regex SecretRx =
        new("(\"(?:accessToken|refreshToken|apiKey|token|secret|passphrase|privateKey)\"\\s*:\\s*\")[^\"]*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static string Redact(byte[] payload)
    {
        var s = Encoding.UTF8.GetString(payload, 0, Math.Min(payload.Length, MaxLog));
        // Keeps the key and opening quote from group 1 and replaces the value, so "token":"abc"
        // logs as "token":"***"; key matching ignores case.
        return SecretRx.Replace(s, "$1***");
    }
}
