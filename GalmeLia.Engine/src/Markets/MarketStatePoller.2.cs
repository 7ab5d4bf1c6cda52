/*
 * Polls the state of watched markets every five seconds and raises Changed with each market read.
 * Watches are reference counted: Watch adds a count or starts a watcher that polls at once and
 * then on a timer from the runtime clock, and only the last Unwatch stops it. A Busy flag skips
 * ticks while a read is still running. Each read is bracketed by the runtime activity's Enter and
 * Leave. Clear stops every watcher.
 */
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Runtime;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using System.Diagnostics.CodeAnalysis;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace GalmeLia.Engine.Markets;

[SuppressMessage("Design", "CA1001:Owns the lifecycle of its members", 
    Justification = "Stop")]
internal sealed class MarketStatePoller(IStock stock, EngineRuntime runtime, ILogger logger)
{
    public static readonly TimeSpan Interval = TimeSpan.FromSeconds(5);
    public event Action<StockMarket>? Changed;

    private sealed class Watcher
    {
        public required string MarketId { get; init; }
        public int Count { get; set; }
        /// <summary>
        /// A field, not a property, so Interlocked and Volatile can act on it; it is 1 while a read
        /// is in flight.
        /// </summary>
        public int Busy;
        public required CancellationTokenSource Cts { get; init; }
        public ITimer? Timer { get; set; }
    }

    private readonly Dictionary<string, Watcher> _watched = new(StringComparer.Ordinal);
    private readonly Lock _lock = new();

    public void Watch(string marketId)
    {
        // Empty ids are ignored.
        if (marketId.Length == 0) return;
        lock (_lock)
        {
            if (_watched.TryGetValue(marketId, out var existing))
            {
                existing.Count++;
                return;
            }
            var watcher = new Watcher { MarketId = marketId, Count = 1, Cts = new CancellationTokenSource() };
            _watched[marketId] = watcher;
            // First poll runs before the timer exists, so the state arrives without waiting one
            // interval.
            Poll(watcher);
            watcher.Timer = runtime.Clock.CreateTimer(_ => Poll(watcher), null, Interval, Interval);
        }
    }

    public void Unwatch(string marketId)
    {
        lock (_lock)
        {
            if (!_watched.TryGetValue(marketId, out var watcher)) return;
            // Only the call that brings the count to zero stops and removes the watcher.
            if (--watcher.Count > 0) return;
            Stop(watcher);
            _watched.Remove(marketId);
        }
    }

    public void Clear()
    {
        lock (_lock)
        {
            foreach (var watcher in _watched.Values) Stop(watcher);
            _watched.Clear();
        }
    }

    /// <summary>
    /// The timer is disposed first so no new tick starts; cancelling then aborts an in-flight read.
    /// </summary>
    private static void Stop(Watcher watcher)
    {
        watcher.Timer?.Dispose();
        watcher.Cts.Cancel();
        watcher.Cts.Dispose();
    }

    private void Poll(Watcher watcher)
    {
        // Skips when the watcher is stopped or a read is running; the exchange claims Busy
        // atomically, so two ticks cannot both start a read.
        if (watcher.Cts.IsCancellationRequested
            || Interlocked.Exchange(ref watcher.Busy, 1) == 1)
        {
            return;
        }
        runtime.Activity.Enter();
        _ = ReadAsync(watcher);
    }

    private async Task ReadAsync(Watcher watcher)
    {
        try
        {
            var market = await stock.GetMarketAsync(watcher.MarketId, watcher.Cts.Token).ConfigureAwait(false);
            // A null market raises no event.
            if (market is not null) Changed?.Invoke(market);
        }
        catch (OperationCanceledException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (Exception ex)
        {
            // Other failures are logged and polling continues on the next tick.
            logger.LogWarning(ex, "[Engine] Market poll failed for {MarketId}", watcher.MarketId);
        }
        finally
        {
            // Reset in finally so a failed read does not block later polls, and every Enter is
            // matched by a Leave.
            Volatile.Write(ref watcher.Busy, 0);
            runtime.Activity.Leave();
        }
    }
}
