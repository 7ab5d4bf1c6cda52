/*
 * Counts connection events and received messages for one socket connection. When a name is given,
 * each frame, connection event and status change is also forwarded to the process-wide ApiMeter
 * link of that name. Each received message or frame checks whether the logging interval has
 * passed, and if so writes a multi-line summary that includes the message rate since the previous
 * summary.
 */
using GalmeLia.Net.Diagnostics;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace GalmeLia.Net.Sockets.Models;

public class FastWebStats
{
    private readonly FastWebLogger _logger;
    private long _totalMessagesReceived;
    private long _connectAttempts;
    private long _connectSuccess;
    private long _connectFail;
    private long _heartbeatTimeouts;
    private DateTime _connectionStartTime = DateTime.MinValue;
    private DateTime _lastStatsLog;
    private long _lastLoggedMessageCount;
    private readonly TimeSpan _statsInterval;
    
    protected DateTime LastMessageTime = DateTime.MinValue;
    /// <summary>
    /// Stays null when no name is given, so every forwarding call below becomes a no-op.
    /// </summary>
    private readonly SocketLink? _link;

    
    public FastWebStats(FastWebLogger logger, string? name = null)
    {
        _logger = logger;
        _link = name is null ? null : ApiMeter.Link(name);
        // Summaries come every minute while a debugger is attached and every ten minutes
        // otherwise.
        _statsInterval = Debugger.IsAttached ? TimeSpan.FromMinutes(1) : TimeSpan.FromMinutes(10);
        // The first summary comes one full interval after construction.
        _lastStatsLog = DateTime.UtcNow;
    }

    /// <summary>
    /// This path only counts locally; unlike RecordFrame it sends nothing to the meter link.
    /// </summary>
    public virtual void RecordMessage(string symbol)
    {
        LastMessageTime = DateTime.UtcNow;
        Interlocked.Increment(ref _totalMessagesReceived);
        CheckAndLog(LastMessageTime);  // centralized check
    }
    public virtual void RecordFrame(int bytes)
    {
        LastMessageTime = DateTime.UtcNow;
        Interlocked.Increment(ref _totalMessagesReceived);
        _link?.Frame(bytes);
        CheckAndLog(LastMessageTime);
    }
    public void SetStatus(FastWebStatus status) => _link?.SetStatus(status.ToString());
    public void SetConnectAttempt()
    {
        Interlocked.Increment(ref _connectAttempts);
        _link?.ConnectAttempt();
    }
    public void SetConnectSuccess()
    {
        Interlocked.Increment(ref _connectSuccess);
        // This is overwritten on each successful connect, so the logged uptime covers only the
        // current connection.
        _connectionStartTime = DateTime.UtcNow;
        _link?.ConnectSuccess();
    }
    public void SetConnectFailure()
    {
        Interlocked.Increment(ref _connectFail);
        _link?.ConnectFail();
    }
    public void SetHeartbeatTimeout()
    {
        Interlocked.Increment(ref _heartbeatTimeouts);
        _link?.HeartbeatTimeout();
    }

    public long GetConnectAttempts => Interlocked.Read(ref _connectAttempts); // total connection attempts
    public long GetConnectSuccess => Interlocked.Read(ref _connectSuccess); // total successful connections
    public long GetConnectFail => Interlocked.Read(ref _connectFail); // total connection failures
    public long GetTotalMessages => Interlocked.Read(ref _totalMessagesReceived); // total messages ever
    public long GetHeartbeatTimeouts => Interlocked.Read(ref _heartbeatTimeouts);
    
    private void CheckAndLog(DateTime now)
    {
        if (now - _lastStatsLog < _statsInterval)
            return;
        
        // LogStats runs before _lastStatsLog moves forward, so it can still measure the time since
        // the previous summary.
        LogStats(now);
        _lastStatsLog = now;
    }

    protected virtual void LogStats(DateTime now)
    {
        if (_logger is null) return;

        var uptime = _connectionStartTime == DateTime.MinValue ? 
            TimeSpan.Zero : 
            now - _connectionStartTime;
        
        string timeSinceLast = LastMessageTime == DateTime.MinValue 
            ? "never" 
            : $"{(now - LastMessageTime).TotalMilliseconds:F6} ms ago";

        var sb = new StringBuilder();
        sb.AppendLine($"[Stats] {now:yyyy-MM-dd HH:mm:ss UTC}");
        sb.AppendLine($"Connection UpTime: {uptime.TotalHours:F2} hours | Last message: {timeSinceLast}");
        sb.AppendLine($"Messages total: {GetTotalMessages:N0}");
        sb.AppendLine($"Connects: attempts {GetConnectAttempts:N0} | success {GetConnectSuccess:N0} | failed {GetConnectFail:N0}");
        sb.AppendLine($"Heartbeat timeouts: {GetHeartbeatTimeouts:N0}");

        // Extra: message rate since last log
        var secondsSinceLast = (now - _lastStatsLog).TotalSeconds;
        // Example: 6,000 messages in the 600 s since the last summary logs 10.00 per second.
        if (secondsSinceLast > 1)
        {
            var messagesSinceLast = GetTotalMessages - _lastLoggedMessageCount;
            var ratePerSec = messagesSinceLast / secondsSinceLast;
            sb.AppendLine($"Avg messages/sec since last log: {ratePerSec:F2}");
        }
        _logger.Info(sb.ToString());
        // Becomes the baseline that the next summary's rate is measured from.
        _lastLoggedMessageCount = GetTotalMessages;
    }
}
