using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace GalmeLia.Net.Diagnostics;

/// <summary>
/// Process-wide measurement board for the library. Library consumers cannot reach the sockets
/// they are handed, so this is how a service reads socket traffic without hosting them: build a
/// socket with a <c>name</c>, and its traffic is metered here as a side effect of what it already does.
/// </summary>
/// <remarks>
/// Deliberately low-footprint:
/// <list type="bullet">
///     <item><description>No message or response body is ever stored - only counters, 1-second buckets and latency aggregates.</description></item>
///     <item><description>Hook sites use lock-free interlocked updates; no lock or log makes the trading path wait for this.</description></item>
///     <item><description>Counters are cleared only by <see cref="Reset"/>.</description></item>
/// </list>
/// </remarks>
public static class ApiMeter
{
    // source | method + " " + normalized path
    private static readonly ConcurrentDictionary<string, RestCounter> RestCounters = new();

    // group > channel > event type
    private static readonly ConcurrentDictionary<string, SocketEventCounter> SocketCounters = new();
    
    // named sockets > traffic/throughput/connection state
    private static readonly ConcurrentDictionary<string, SocketLink> LinkedSockets = new();

    /// <summary>
    /// Whole seconds from the monotonic system tick count, so it is unaffected by changes
    /// to the system clock.
    /// </summary>
    private static long Now => Environment.TickCount64 / 1000L;
    /// <summary>
    /// Seconds of tick count, not wall time, so uptime and bucket ages use the same scale as Now.
    /// </summary>
    private static long _epochSecond = Now;
    private static DateTime _startedUtc = DateTime.UtcNow;

    public static DateTime StartedUtc => _startedUtc;

    // ---------------------------------------------------------------- hooks

    /// <summary><paramref name="path"/> is expected to be normalized already (see <see cref="NormalizePath"/>).</summary>
    public static void RecordRest(string source, string method, string path, RestOutcome outcome, double elapsedMs)
    {
        string name = method + " " + path; // already normalized by the caller
        // Keyed by source as well, so two clients calling the same path stay in separate rows.
        var counter = RestCounters.GetOrAdd($"{source}|{name}", _ => new RestCounter(source, name));
        counter.Record(Now, outcome, elapsedMs);
    }

    public static void RecordSocketEvent(string source, string channel, string eventType)
    {
        var counter = SocketCounters.GetOrAdd($"{source}|{channel}|{eventType}",
            _ => new SocketEventCounter(source, channel, eventType));
        counter.Window.Add(Now);
    }
    
    /// <summary>
    /// Returns the named socket's hook block, adding it on first use. Wires a socket in with
    /// <c>stats: ApiMeter.Link("bybit")</c>; reuse the same name to fold several instances
    /// together, or give each its own name to watch feeds separately.
    /// </summary>
    public static SocketLink Link(string name) =>
        LinkedSockets.GetOrAdd(name, n => new SocketLink(n));

    // -------------------------------------------------------------- reader

    public static ApiMeterSnapshot Snapshot()
    {
        long now = Now;
        // At least one second, so the per-second division in ToRow never divides by zero right
        // after start or Reset.
        var uptime = TimeSpan.FromSeconds(Math.Max(1, now - Interlocked.Read(ref _epochSecond)));

        var rest = RestCounters.Values
                               .Select(c => c.ToRow(now, uptime))
                               .OrderByDescending(r => r.Total)
                               .ToList();

        var sockets = SocketCounters.Values
                                    .Select(c => c.ToRow(now, uptime))
                                    .OrderByDescending(r => r.Total)
                                    .ToList();

        var links = LinkedSockets.Values
                                 .Select(l => l.ToRow())
                                 .OrderBy(l => l.Name, StringComparer.Ordinal)
                                 .ToList();

        return new ApiMeterSnapshot(DateTime.UtcNow, uptime, rest, sockets, links);
    }
    
    /// <summary>
    /// Zeroes and clears every counter and restarts the uptime clock. The operator baseline
    /// button: to "start counting from now" without restarting the bot and losing its warm-up state.
    /// </summary>
    public static void Reset()
    {
        // Rest and socket counters are dropped entirely, while linked sockets are only reset,
        // because sockets keep the SocketLink they were handed and would otherwise write into an
        // orphaned object.
        RestCounters.Clear();
        SocketCounters.Clear();

        foreach (var link in LinkedSockets.Values)
            link.Reset();
        // Exchange pairs with the Interlocked.Read in Snapshot so the 64-bit value is never seen
        // torn.
        Interlocked.Exchange(ref _epochSecond, Now);
        _startedUtc = DateTime.UtcNow;
    }
    
    // --------------------------------------------------------- normalization

    /// <summary>
    /// Collapses concrete identifiers in a path (version segments excepted) so
    /// that distinct ids don't create distinct rows and unbounded memory use:
    /// numeric ids, Ethereum addresses (0x...), Guids and long hex hashes.
    /// </summary>
    public static string NormalizePath(string path)
    {
        string p = path.Trim('/');
        if (p.Length == 0) return "/";

        var parts = p.Split('/');

        for (int i = 0; i < parts.Length; i++)
        {
            if (IsIdentifier(parts[i])) parts[i] = "{id}";
        }

        return string.Join('/', parts);
    }

    private static bool IsIdentifier(string segment)
    {
        if (segment.Length == 0) return false;

        // Ethereum address
        if (segment.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && segment.Length > 10)
            return true;

        // Guid
        if (Guid.TryParse(segment, out _)) return true;

        int digits = 0;
        foreach (char c in segment)
        {
            if (char.IsAsciiDigit(c))
            {
                digits++;
                continue;
            }

            // Any character besides ASCII letters, digits, '-' and '_' rules the segment out, so
            // words with dots stay as they are.
            if (!char.IsAsciiLetter(c) && c != '-' && c != '_')
                return false; // other characters: not an identifier
        }

        // All digits ("12345") is an id; a mixed segment needs 20 or more characters and at least
        // one digit, so short words like "v1" or "orders" survive.
        return digits == segment.Length || (segment.Length >= 20 && digits > 0);
    }

    // ---------------------------------------------------------- RESt counters

    private sealed class RestCounter
    {
        private long _httpErrors, _timeouts, _networkErrors, _parseErrors;
        private long _elapsedMicrosTotal, _lastMicros, _maxMicros;
        private readonly RateWindow _window = new();

        public RestCounter(string source, string name)
        {
            Source = source;
            Name = name;
        }

        private string Source { get; }
        private string Name { get; }

        public void Record(long second, RestOutcome outcome, double elapsedMs)
        {
            _window.Add(second);
            switch (outcome)
            {
                case RestOutcome.HttpError: Interlocked.Increment(ref _httpErrors); break;
                case RestOutcome.Timeout: Interlocked.Increment(ref _timeouts); break;
                case RestOutcome.NetworkError: Interlocked.Increment(ref _networkErrors); break;
                case RestOutcome.ParseError: Interlocked.Increment(ref _parseErrors); break;
            }

            // Kept in whole microseconds so the totals can use Interlocked on long; fractions
            // below one microsecond are dropped.
            long micros = (long)(elapsedMs * 1000);
            Interlocked.Exchange(ref _lastMicros, micros);
            Interlocked.Add(ref _elapsedMicrosTotal, micros);

            long seenMax;
            // CAS loop: retries only while this sample is still larger than the stored maximum, so
            // a concurrent larger value ends the loop without being overwritten.
            while (micros > (seenMax = Interlocked.Read(ref _maxMicros)))
            {
                if (Interlocked.CompareExchange(ref _maxMicros, micros, seenMax) == seenMax) break;
            }
        }

        // Not a frozen copy: each field is read separately, so a snapshot taken while a
        // Record() is mid-flight can read a value one event ahead of another.
        public RestStatRow ToRow(long now, TimeSpan uptime)
        {
            long total = _window.Total;
            // Average over the whole uptime, not a recent rate; e.g. 600 calls over 300 s gives
            // 2.0/s and 120/min.
            double perSecond = total / uptime.TotalSeconds;
            double avgMs = total == 0 ? 0
                                      : Interlocked.Read(ref _elapsedMicrosTotal) / (double)total / 1000;

            return new RestStatRow(
                Source,
                Name,
                Total: total,
                InLastSecond: _window.InSecond(now - 1),
                InLastMinute: _window.InLastMinute(now),
                PerSecond: perSecond,
                PerMinute: perSecond * 60,
                HttpErrors: Interlocked.Read(ref _httpErrors),
                Timeouts: Interlocked.Read(ref _timeouts),
                NetworkErrors: Interlocked.Read(ref _networkErrors),
                ParseErrors: Interlocked.Read(ref _parseErrors),
                LastMs: Interlocked.Read(ref _lastMicros) / 1000.0,
                AvgMs: avgMs,
                MaxMs: Interlocked.Read(ref _maxMicros) / 1000.0);
        }
    }

    // ------------------------------------------------------- socket counters

    private sealed class SocketEventCounter
    {
        public SocketEventCounter(string source, string channel, string eventType)
        {
            Source = source;
            Channel = channel;
            EventType = eventType;
        }

        private string Source { get; }
        private string Channel { get; }
        private string EventType { get; }
        public RateWindow Window { get; } = new();

        // Same lock-freeness caveat as RestCounter.ToRow: relaxed reads off a field the hook is still writing.
        public SocketStatRow ToRow(long now, TimeSpan uptime)
        {
            long total = Window.Total;
            double perSecond = total / uptime.TotalSeconds;

            return new SocketStatRow(
                Source,
                Channel,
                EventType,
                Total: total,
                InLastSecond: Window.InSecond(now - 1),
                InLastMinute: Window.InLastMinute(now),
                PerSecond: perSecond,
                PerMinute: perSecond * 60);
        }
    }
}
