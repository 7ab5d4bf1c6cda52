/*
 * Counts connection attempts, successes, failures, heartbeat timeouts and received messages for
 * one socket with Interlocked counters, and mirrors each event to a diagnostics link that exists
 * only when a name is given. Every recorded message or frame stamps the receive time and calls
 * CheckAndLog, which writes a multi-line summary through the logger once the stats interval has
 * passed since the previous summary. Subclasses may override the record methods and LogStats.
 */
using System.Diagnostics;
using System.Text;
using GalmeLia.Net.Diagnostics;

namespace GalmeLia.Net.Sockets.Models;

public class FastWebStats(FastWebLogger logger, string? name = null)
{
  private readonly FastWebLogger _logger = logger;
  private long _totalMessagesReceived;
  private long _connectAttempts;
  private long _connectSuccess;
  private long _connectFail;

  private long _heartbeatTimeouts;
  /// <summary>
  /// Stays at DateTime.MinValue until the first message or frame, which LogStats reports as
  /// "never".
  /// </summary>
  protected DateTime LastMessageTime = DateTime.MinValue;
  private DateTime _lastStatsLog = DateTime.UtcNow;
  private long _lastLoggedMessageCount;

  // Stats log interval; reduced while debugging so that the logs are shown sooner.
  private readonly TimeSpan _statsInterval =
    Debugger.IsAttached ? TimeSpan.FromMinutes(1) : TimeSpan.FromMinutes(10);

  // Named diagnostics link (null for sockets that pass no name); mirrors the counters.
  private readonly SocketLink? _link = name is null ? null : ApiMeter.Link(name);

#pragma warning disable IDE0052
  // 开始时间（连接成功时刻），用于计算连接持续时间
  private DateTime _connectionStartTime = DateTime.MinValue;
#pragma warning restore IDE0052

  // 以下是【子类可以重写】的增量统计方法
  public virtual void RecordMessage(string symbol)
  {
    LastMessageTime = DateTime.UtcNow;
    // 原子 总入站消息
    _ = Interlocked.Increment(ref _totalMessagesReceived);

    // Summaries are triggered only by incoming traffic, so a silent socket writes none.
    CheckAndLog(LastMessageTime);
  }

  // Byte-aware variant: also feeds the shared diagnostics link (bytes in).
  public virtual void RecordFrame(int bytes)
  {
    LastMessageTime = DateTime.UtcNow;
#pragma warning disable IDE0059, IDE0079
    _ = Interlocked.Increment(ref _totalMessagesReceived);
    // Skipped when the instance was created without a name.
    _link?.Frame(bytes);
#pragma warning restore IDE0079, IDE0059

    CheckAndLog(LastMessageTime);
  }

  // 写入状态
  public void SetStatus(FastWebStatus status) => _link?.SetStatus(status.ToString());

  // 原子 添加计数
  public void SetConnectAttempt() { _ = Interlocked.Increment(ref _connectAttempts); _link?.ConnectAttempt(); }

  public void SetConnectSuccess()
  {
    _ = Interlocked.Increment(ref _connectSuccess);
    // Each success restarts the uptime clock, so the reported uptime counts from the latest
    // connect.
    _connectionStartTime = DateTime.UtcNow;
    _link?.ConnectSuccess();
  }

  public void SetConnectFailure() { _ = Interlocked.Increment(ref _connectFail); _link?.ConnectFail(); }

  public void SetHeartbeatTimeout() { _ = Interlocked.Increment(ref _heartbeatTimeouts); _link?.HeartbeatTimeout(); }

  // 以下是【只读】计数
  public long GetConnectAttempts => Interlocked.Read(ref _connectAttempts);

  public long GetConnectSuccess => Interlocked.Read(ref _connectSuccess);

  public long GetConnectFail => Interlocked.Read(ref _connectFail);

  public long GetTotalMessages => Interlocked.Read(ref _totalMessagesReceived);

  public long GetHeartbeatTimeouts => Interlocked.Read(ref _heartbeatTimeouts);

  private void CheckAndLog(DateTime now)
  {
    // With the 10-minute interval, a message arriving 9 minutes after the last summary returns
    // here without logging.
    if (now - _lastStatsLog < _statsInterval)
    {
      return;
    }
    // LogStats runs before _lastStatsLog advances because it measures the rate window from the
    // previous summary time.
    LogStats(now);
    _lastStatsLog = now;
  }

  protected virtual void LogStats(DateTime now)
  {
    if (_logger is null)
    {
      return;
    }

    // Uptime is zero until a connect has succeeded.
    var uptime = _connectionStartTime == DateTime.MinValue
      ? TimeSpan.Zero
      : now - _connectionStartTime;

    var lastMsgDesc =
      LastMessageTime == DateTime.MinValue
        ? "never"
        : $"{(now - LastMessageTime).TotalMilliseconds:F6} ms ago";

    var sb = new StringBuilder();
    _ = sb.AppendLine($"[Stats] {now:yyyy-MM-dd HH:mm:ss UTC}");
    _ = sb.AppendLine($"Connection UpTime: {uptime.TotalHours:F2} hours | Last message: {lastMsgDesc}");
    _ = sb.AppendLine($"Messages total: {GetTotalMessages:N0}");
    _ = sb.AppendLine($"Connects: attempts {GetConnectAttempts:N0} " +
      $"| success {GetConnectSuccess:N0} " +
      $"| failed {GetConnectFail:N0}");
    _ = sb.AppendLine($"Heartbeat timeouts: {GetHeartbeatTimeouts:N0}");
    // 计算平均秒数消息数（根据总消息数与时间）
    var secondsSinceLast = (now - _lastStatsLog).TotalSeconds;
    // A window of one second or less gets no rate line, which avoids dividing by a tiny interval.
    if (secondsSinceLast > 1)
    {
      //  平均秒数消息数 =（总消息数− 最后日志消息数）/ 距上次的秒数
      var avgPerSec = (GetTotalMessages - _lastLoggedMessageCount) / secondsSinceLast;
      // For example, 6,000 new messages over 600 seconds prints 10.00.
      _ = sb.AppendLine($"Avg messages/sec since last log: {avgPerSec:F2}");
    }

    _logger.Info(sb.ToString());
    // Becomes the baseline that the next summary subtracts from the total.
    _lastLoggedMessageCount = GetTotalMessages;
  }

}
