using System.Collections.Concurrent;

namespace GalmeLia.Net.Diagnostics;

/// <summary>
/// Process-wide REST and gateway counters, the source of the API performance panel. A REST
/// endpoint is keyed by its source, method and path, and a socket event by its source, channel
/// and event type.
/// </summary>
/// <remarks>
/// Counters increment with interlocked adds and are read by value by any number of readers
/// without coordination.
/// </remarks>
public static class ApiMeter
{
    private static readonly ConcurrentDictionary<string, RestCounter> RestCounters = new();
    private static readonly ConcurrentDictionary<string, SocketEventCounter> SocketCounters = new();
    private static readonly ConcurrentDictionary<string, SocketLink> LinkedSockets = new();
    /// <summary>
    /// Seconds of TickCount64, a monotonic clock, so wall-clock changes do not skew rates;
    /// _startedUtc only feeds StartedUtc.
    /// </summary>
    private static long _epochSecond = Now;
    private static DateTime _startedUtc = DateTime.UtcNow;

    private static long Now => Environment.TickCount64 / 1000;

    /// <summary>When the current measurement window began, in UTC.</summary>
    public static DateTime StartedUtc => _startedUtc;

    /// <summary>
    /// Records a REST request. <paramref name="path"/> is used as given; callers that want
    /// per-object paths folded into one series pass it through <see cref="NormalizePath"/> first.
    /// </summary>
    public static void RecordRest(string source, string method, string path, RestOutcome outcome, double elapsedMs)
    {
        var name = $"{method} {path}";
        // One counter per source, method and path; the first caller creates it and every later
        // caller reuses it.
        var counter = RestCounters.GetOrAdd($"{source}|{name}", _ => new RestCounter(source, name));
        counter.Record(Now, outcome, elapsedMs);
    }

    /// <summary>Records an event as it leaves the gateway.</summary>
    public static void RecordSocketEvent(string source, string channel, string eventType)
    {
        var counter = SocketCounters.GetOrAdd($"{source}|{channel}|{eventType}",
            _ => new SocketEventCounter(source, channel, eventType));
        counter.Window.Add(Now);
    }

    /// <summary>
    /// Integrity counters for the named socket link, created on first use. Pass the same <paramref name="name"/> to every gateway client that belongs on one row.
    /// </summary>
    public static SocketLink Link(string name) => LinkedSockets.GetOrAdd(name, static n => new SocketLink(n));

    /// <summary>A copy of everything recorded so far, sorted busiest first.</summary>
    public static ApiMeterSnapshot Snapshot()
    {
        var now = Now;
        // Floored at one second so the per-second rates never divide by zero; e.g. 120 requests 30
        // s after Reset give 4/s and 240/min.
        var uptime = TimeSpan.FromSeconds(Math.Max(1, now - Interlocked.Read(ref _epochSecond)));

        // Counters keep moving while this runs, so each row is read independently, not as one
        // consistent cut across counters.
        var rest = RestCounters.Values.Select(c => c.ToRow(now, uptime))
            .OrderByDescending(r => r.Total).ToList();

        var socket = SocketCounters.Values.Select(c => c.ToRow(now, uptime))
            .OrderByDescending(r => r.Total).ToList();

        // Links sort by name, not traffic, so their rows keep a stable order.
        var links = LinkedSockets.Values.Select(l => l.ToRow())
            .OrderBy(l => l.Name, StringComparer.Ordinal).ToList();

        return new ApiMeterSnapshot(DateTime.UtcNow, uptime, rest, socket, links);
    }

    /// <summary>Clears every counter and starts a new measurement window.</summary>
    public static void Reset()
    {
        RestCounters.Clear();
        SocketCounters.Clear();
        // Links are reset in place rather than removed, so instances already handed out by Link
        // stay the ones the snapshot reads.
        foreach (var link in LinkedSockets.Values)
            link.Reset();
        Interlocked.Exchange(ref _epochSecond, Now);
        _startedUtc = DateTime.UtcNow;
    }

    /// <summary>
    /// Replaces identifier-like segments with <c>{id}</c> so per-object paths share one series.
    /// Other segments are kept as they are.
    /// </summary>
    public static string NormalizePath(string path)
    {
        // Outer slashes are dropped: "/users/42/" becomes "users/{id}", and an empty or all-slash
        // path becomes "/".
        var trimmed = path.Trim('/');
        if (trimmed.Length == 0)
            return "/";

        var segments = trimmed.Split('/');
        for (var i = 0; i < segments.Length; i++)
        {
            if (IsIdentifier(segments[i]))
                segments[i] = "{id}";
        }

        return string.Join('/', segments);
    }

    private static bool IsIdentifier(string segment)
    {
        if (segment.Length == 0)
            return false;
        // A long 0x-prefixed token counts as an identifier.
        if (segment.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && segment.Length > 10)
            return true;
        if (Guid.TryParse(segment, out _))
            return true;

        // Only ASCII letters, digits, '-' and '_' may appear; e.g. "12345" is an id, "v2" is not,
        // and a 20-character token with one digit is.
        var digits = 0;
        foreach (var ch in segment)
        {
            if (char.IsAsciiDigit(ch))
                digits++;
            else if (!char.IsAsciiLetter(ch) && ch != '-' && ch != '_')
                return false;
        }
        // Bare digits are ids; a long mixed token containing digits is too.
        return digits == segment.Length || (segment.Length >= 20 && digits > 0);
    }

    private sealed class RestCounter(string source, string name)
    {
        private readonly RateWindow _window = new();
        private long _httpErrors;
        private long _timeouts;
        private long _networkErrors;
        private long _parseErrors;
        private long _elapsedMicrosTotal;
        private long _lastMicros;
        private long _maxMicros;

        public void Record(long second, RestOutcome outcome, double elapsedMs)
        {
            _window.Add(second);
            switch (outcome)
            {
                case RestOutcome.HttpError:
                    Interlocked.Increment(ref _httpErrors);
                    break;
                case RestOutcome.Timeout:
                    Interlocked.Increment(ref _timeouts);
                    break;
                case RestOutcome.NetworkError:
                    Interlocked.Increment(ref _networkErrors);
                    break;
                case RestOutcome.ParseError:
                    Interlocked.Increment(ref _parseErrors);
                    break;
            }

            // Kept as whole microseconds so interlocked long arithmetic applies; 12.3456 ms is
            // stored as 12345.
            var micros = (long)(elapsedMs * 1000);
            Interlocked.Exchange(ref _lastMicros, micros);
            Interlocked.Add(ref _elapsedMicrosTotal, micros);
            long observed;
            // Retries only while another thread changed the max first, and stops once the stored
            // max is at least micros.
            while (micros > (observed = Interlocked.Read(ref _maxMicros)))
            {
                if (Interlocked.CompareExchange(ref _maxMicros, micros, observed) == observed)
                    break;
            }
        }

        public RestStatRow ToRow(long now, TimeSpan uptime)
        {
            var total = _window.Total;
            // Averaged over the whole window since the epoch, so this is a mean rate, not the
            // current one.
            var perSecond = total / uptime.TotalSeconds;
            // In milliseconds: e.g. 3 requests totalling 45000 µs give 15 ms.
            var average = total == 0 ? 0 : Interlocked.Read(ref _elapsedMicrosTotal) / (double)total / 1000;
            // The per-second column reads second now - 1.
            return new RestStatRow(
                source, name, total, _window.InSecond(now - 1), _window.InLastMinute(now),
                perSecond, perSecond * 60,
                Interlocked.Read(ref _httpErrors), Interlocked.Read(ref _timeouts),
                Interlocked.Read(ref _networkErrors), Interlocked.Read(ref _parseErrors),
                Interlocked.Read(ref _lastMicros) / 1000.0, average, Interlocked.Read(ref _maxMicros) / 1000.0);
        }
    }

    private sealed class SocketEventCounter(string source, string channel, string eventType)
    {
        public RateWindow Window { get; } = new();

        public SocketStatRow ToRow(long now, TimeSpan uptime)
        {
            var total = Window.Total;
            var perSecond = total / uptime.TotalSeconds;
            return new SocketStatRow(source, channel, eventType, total,
                Window.InSecond(now - 1), Window.InLastMinute(now), perSecond, perSecond * 60);
        }
    }
}
