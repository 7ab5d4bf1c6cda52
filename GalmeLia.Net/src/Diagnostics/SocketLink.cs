namespace GalmeLia.Net.Diagnostics;

using System;
using System.Threading.Channels;
using System.Collections.Concurrent;
using System.Threading;

/// <summary>
/// How a REST call ended.
/// </summary>
public enum RestOutcome
{
    Ok,
    HttpError,
    Timeout,
    Canceled,
    NetworkError,
    ParseError,
}

/// <summary>
/// A connection that some client of the library opened, and whether it is
/// up right now.
/// </summary>
public sealed class SocketLink
{
    private readonly string _name;

    // Every field below is written from the client's receive thread and
    // read from whatever thread takes the snapshot. They are plain
    // counters, hence Interlocked rather than a lock on every frame.
    private long _connectAttempts;
    private long _connectSuccess;
    private long _connectFail;
    private long _heartbeatTimeouts;
    private long _frames;
    private long _bytes;
    private long _connectedAtTicks; // 0 = not up
    private long _lastMessageTicks;
    /// <summary>
    /// Volatile so the snapshot thread sees the latest status without taking a lock.
    /// </summary>
    private volatile string _status = "Unknown";

    internal SocketLink(string name)
    {
        _name = name;
    }

    /// <summary>Name the client gave its connection.</summary>
    public string Name => _name;

    /// <summary>Free text taken from the client: Connecting, Connected, Faulted...</summary>
    public void SetStatus(string status)
    {
        _status = status;
        // The match is ordinal and case-sensitive. Only the exact text "Connected" starts the
        // uptime clock, and any other status clears it.
        if (string.Equals(status, "Connected", StringComparison.Ordinal))
        {
            // TickCount64 is monotonic, so uptime is not affected by wall-clock changes.
            Interlocked.Exchange(ref _connectedAtTicks, Environment.TickCount64);
        }
        else
        {
            Interlocked.Exchange(ref _connectedAtTicks, 0);
        }
    }

    /// <summary>A new handshake starts.</summary>
    public void ConnectAttempt() => Interlocked.Increment(ref _connectAttempts);
    /// <summary>The handshake finished and the connection is usable.</summary>
    public void ConnectSuccess() => Interlocked.Increment(ref _connectSuccess);
    /// <summary>The handshake failed.</summary>
    public void ConnectFail() => Interlocked.Increment(ref _connectFail);
    /// <summary>A heartbeat timed out.</summary>
    public void HeartbeatTimeout() => Interlocked.Increment(ref _heartbeatTimeouts);

    /// <summary>One received message of the given size.</summary>
    public void Frame(int bytes)
    {
        Interlocked.Increment(ref _frames);
        Interlocked.Add(ref _bytes, bytes);
        // Reset never clears this stamp, so the last-message age survives a counter reset.
        Interlocked.Exchange(ref _lastMessageTicks, Environment.TickCount64);
    }

    /// <summary>
    /// Zero the per-connection counters. Status, Uptime and the last-message
    /// age stay live, because those describe what the connection IS now.
    /// </summary>
    public void Reset()
    {
        Interlocked.Exchange(ref _connectAttempts, 0);
        Interlocked.Exchange(ref _connectSuccess, 0);
        Interlocked.Exchange(ref _connectFail, 0);
        Interlocked.Exchange(ref _heartbeatTimeouts, 0);
        Interlocked.Exchange(ref _frames, 0);
        Interlocked.Exchange(ref _bytes, 0);
    }

    internal SocketLinkRow ToRow()
    {
        // Each stamp is read once, so the zero test and the subtraction see the same value.
        var connectedAt = Interlocked.Read(ref _connectedAtTicks);
        var last = Interlocked.Read(ref _lastMessageTicks);
        // The fields are read one at a time. A row taken during a Frame call may count the frame
        // before its bytes.
        return new SocketLinkRow(
            _name,
            _status,
            connectedAt == 0 ? TimeSpan.Zero : TimeSpan.FromMilliseconds(Environment.TickCount64 - connectedAt),
            Interlocked.Read(ref _connectAttempts),
            Interlocked.Read(ref _connectSuccess),
            Interlocked.Read(ref _connectFail),
            Interlocked.Read(ref _heartbeatTimeouts),
            Interlocked.Read(ref _frames),
            Interlocked.Read(ref _bytes),
            last == 0 ? null : TimeSpan.FromMilliseconds(Environment.TickCount64 - last));
    }
}
