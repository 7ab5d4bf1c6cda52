using System.Buffers;
using System.IO.Pipelines;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;

namespace Betfair.Stock.Stream;

// The connection to the streaming endpoint, and nothing else. Everything above it deals in
// messages; everything below it in bytes.
public sealed class BetfairSocket : IDisposable
{
    private readonly ILogger _logger;
    private TcpClient? _tcp;
    private SslStream? _ssl;
    /// <summary>
    /// Set to 1 once by Close; read with Volatile so a send on another thread sees the close.
    /// </summary>
    private int _closed;
    /// <summary>
    /// Only one write at a time, so a payload and its line end are never interleaved with another
    /// message.
    /// </summary>
    private readonly SemaphoreSlim _write = new(1, 1);
    private readonly CancellationTokenSource _life = new();

    private static readonly byte[] LineEnd = "\r\n"u8.ToArray();

    // how long one try at a connection may take, and how long after it the next address may also try
    private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan NextAddressAfter = TimeSpan.FromMilliseconds(250);

    /// <summary>
    /// Starts at construction time, so the silence check does not fire before the first read.
    /// </summary>
    public DateTime LastInbound { get; private set; } = DateTime.UtcNow;

    public event Action<ReadOnlySequence<byte>>? Line;
    public event Action? Closed;

    public BetfairSocket(ILogger logger) => _logger = logger;

    // Connects, then the server's identity is confirmed over TLS. A host is asked for its
    // addresses, and the first to answer is used.
    public async Task OpenAsync(string host, int port, CancellationToken ct)
    {
        _tcp = await ConnectAnyAsync(host, port, ct);
        _ssl = new SslStream(_tcp.GetStream(), leaveInnerStreamOpen: false);
        await _ssl.AuthenticateAsClientAsync(new SslClientAuthenticationOptions { TargetHost = host }, ct);
        // Reset after the TLS handshake, so a slow connect does not count as silence.
        LastInbound = DateTime.UtcNow;
        // Reading runs apart from the caller; its end, for any reason, closes the socket.
        _ = Task.Run(() => ReadLoopAsync(_ssl, _life.Token));
    }

    private async Task<TcpClient> ConnectAnyAsync(string host, int port, CancellationToken ct)
    {
        var addresses = await Dns.GetHostAddressesAsync(host, ct);

        // only the IPv4 addresses when the name has any; every address only when it has none
        var ordered = addresses.Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToArray();
        // With no IPv4 address the IPv6 ones are used rather than failing.
        if (ordered.Length == 0) ordered = addresses;

        using var race = CancellationTokenSource.CreateLinkedTokenSource(ct);
        // One deadline covers every address together: ten seconds from the first try, not per
        // address.
        race.CancelAfter(ConnectTimeout);

        // each address starts a little after the one before it, and the first to connect wins
        var pending = ordered.Select((address, i) =>
            AttemptAsync(address, port, NextAddressAfter * i, race.Token)).ToList();

        Exception? last = null;
        while (pending.Count > 0)
        {
            var answered = await Task.WhenAny(pending);
            pending.Remove(answered);

            if (answered.IsCompletedSuccessfully)
            {
                // Cancelling stops the other tries; any that connected anyway are disposed once
                // they finish.
                race.Cancel();
                foreach (var loser in pending)
                    loser.ContinueWith(t => { if (t.IsCompletedSuccessfully) t.Result.Dispose(); },
                        TaskScheduler.Default);

                _logger.LogInformation("Betfair stream reached {Address}", answered.Result.Client.RemoteEndPoint);
                return answered.Result;
            }

            // Only the latest failure is kept; it is thrown if no address connects.
            last = answered.Exception?.InnerException ?? last;
        }

        // A caller cancel is reported as cancellation, not as the last connect error.
        ct.ThrowIfCancellationRequested();
        throw last ?? new TimeoutException("Betfair stream did not answer");
    }

    private static async Task<TcpClient> AttemptAsync(
        System.Net.IPAddress address, int port, TimeSpan delay, CancellationToken ct)
    {
        if (delay > TimeSpan.Zero) await Task.Delay(delay, ct);

        var client = new TcpClient(address.AddressFamily) { NoDelay = true };
        try
        {
            await client.ConnectAsync(address, port, ct);
            return client;
        }
        catch
        {
            client.Dispose();
            throw;
        }
    }

    // false when the connection is gone: the caller reconnects rather than retrying the write
    public async Task<bool> SendAsync(byte[] payload, CancellationToken ct)
    {
        var ssl = _ssl;
        // A closed or never-opened socket returns false without waiting for the lock.
        if (ssl is null || Volatile.Read(ref _closed) != 0) return false;

        await _write.WaitAsync(ct);
        try
        {
            await ssl.WriteAsync(payload, ct);
            await ssl.WriteAsync(LineEnd, ct);
            await ssl.FlushAsync(ct);
            return true;
        }
        catch (Exception e) when (e is IOException or ObjectDisposedException or SocketException)
        {
            _logger.LogWarning("Betfair stream write failed: {Error}", e.Message);
            // One failed write closes the whole connection, which raises Closed and leads to a
            // reconnect.
            Close();
            return false;
        }
        finally
        {
            _write.Release();
        }
    }

    // The whole stream is CRLF-terminated JSON and nothing else, so splitting it into lines is all
    // this does. A socket read that ends in the middle of a line is held back rather than handed to
    // the JSON reader in pieces, which is what the message loop above would otherwise have to cope
    // with on its own.
    private async Task ReadLoopAsync(SslStream ssl, CancellationToken ct)
    {
        // The pipe leaves the TLS stream open; Close disposes it.
        var pipe = PipeReader.Create(ssl, new StreamPipeReaderOptions(bufferSize: 16384, leaveOpen: true));
        try
        {
            while (!ct.IsCancellationRequested)
            {
                var read = await pipe.ReadAsync(ct);
                var buffer = read.Buffer;

                while (TryReadLine(ref buffer, out var line))
                {
                    // anything is a heartbeat as far as the silence watchdog is concerned
                    LastInbound = DateTime.UtcNow;
                    // Empty lines still reset LastInbound but are not passed on.
                    if (line.Length > 0) Line?.Invoke(line);
                }

                // Consumed up to the last full line, examined to the end, so the next read waits
                // for more bytes instead of spinning on a partial line.
                pipe.AdvanceTo(buffer.Start, buffer.End);
                if (read.IsCompleted || read.IsCanceled) break;
            }
        }
        catch (OperationCanceledException) { }
        catch (Exception e)
        {
            _logger.LogWarning("Betfair stream read stopped: {Error}", e.Message);
        }
        finally
        {
            await pipe.CompleteAsync();
            Close();
        }
    }

    private static bool TryReadLine(ref ReadOnlySequence<byte> buffer, out ReadOnlySequence<byte> line)
    {
        var position = buffer.PositionOf((byte)'\n');
        if (position == null)
        {
            line = default;
            return false;
        }

        line = buffer.Slice(buffer.Start, position.Value);
        // A trailing carriage return is dropped, so both CRLF and bare LF endings yield the same
        // line.
        if (line.Length > 0 && line.Slice(line.Length - 1).FirstSpan[0] == (byte)'\r')
            line = line.Slice(0, line.Length - 1);

        buffer = buffer.Slice(buffer.GetPosition(1, position.Value));
        return true;
    }

    public void Close()
    {
        // Only the first call does the work, so Closed is raised exactly once whichever side
        // closes.
        if (Interlocked.Exchange(ref _closed, 1) != 0) return;

        _life.Cancel();
        _ssl?.Dispose();
        _tcp?.Dispose();
        Closed?.Invoke();
    }

    public void Dispose()
    {
        Close();
        _life.Dispose();
        _write.Dispose();
    }
}
