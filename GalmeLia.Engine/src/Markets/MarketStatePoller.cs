using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Runtime;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Watches the state of every watched market by asking the stream for it every
/// <see cref="Interval"/>, and raises <see cref="Changed"/> for each copy that came
/// back, whether the state changed or not.
/// </summary>
internal sealed class MarketStatePoller
{
    /// <summary>Long enough for the stream not to be asked often, short enough that a market goes in play on time.</summary>
    public static readonly TimeSpan Interval = TimeSpan.FromSeconds(5);

    private readonly Dictionary<string, Watcher> _watched = new(StringComparer.Ordinal);
    private readonly Lock _lock = new();

    private readonly IStock _stock;
    private readonly EngineRuntime _runtime;
    private readonly ILogger _logger;

    public MarketStatePoller(IStock stock, EngineRuntime runtime, ILogger logger)
    {
        _stock = stock;
        _runtime = runtime;
        _logger = logger;
    }

    /// <summary>Raised once a copy has been read, whether or not it is different from the one before.</summary>
    public event Action<StockMarket>? Changed;

    public void Watch(StockMarket market)
    {
        Watcher watcher;

        using (_lock.EnterScope())
        {
            // Watches are counted. Each Watch needs one Unwatch, and only the last one stops the
            // poll.
            if (_watched.TryGetValue(market.Id, out var existing))
            {
                existing.Count++;

                return;
            }

            watcher = new Watcher { Market = market, Count = 1, Cts = new CancellationTokenSource() };
            _watched[market.Id] = watcher;

            // Read once straight away, so the first state does not wait a whole Interval.
            Poll(watcher);

            // First tick comes one Interval after the direct read above.
            watcher.Timer = _runtime.Clock.CreateTimer(_ => Poll(watcher), null, Interval, Interval);
        }
    }

    public void Unwatch(String marketId)
    {
        using (_lock.EnterScope())
        {
            // Unknown ids and extra calls do nothing; the poll stops only when the count reaches
            // zero.
            if (!_watched.TryGetValue(marketId, out var watcher) || --watcher.Count > 0)
            {
                return;
            }

            Stop(watcher);
            _watched.Remove(marketId);
        }
    }

    public void Clear()
    {
        using (_lock.EnterScope())
        {
            foreach (var watcher in _watched.Values)
            {
                Stop(watcher);
            }

            _watched.Clear();
        }
    }

    private static void Stop(Watcher watcher)
    {
        // Timer goes first so no new tick starts. A read still running then ends in a cancel or in
        // ObjectDisposedException, and ReadAsync treats both as a quiet stop.
        watcher.Timer?.Dispose();
        watcher.Cts.Cancel();
        watcher.Cts.Dispose();
    }

    private void Poll(Watcher watcher)
    {
        // A tick waits until the last read is done, so a slow stream cannot stack reads up.
        if (watcher.Cts.IsCancellationRequested || Interlocked.Exchange(ref watcher.Busy, 1) == 1)
        {
            return;
        }

        // Entered only when a read actually starts; the finally of ReadAsync leaves it.
        _runtime.Activity.Enter();

        _ = ReadAsync(watcher);
    }

    private async Task ReadAsync(Watcher watcher)
    {
        try
        {
            var held = watcher.Market;
            var current = await _stock.GetMarketAsync(held.Event, held.Id, watcher.Cts.Token)
                .ConfigureAwait(false);

            if (current is null)
            {
                // A market the stock no longer returns raises nothing.
                return;
            }

            // State is pushed into the held markets as a price update that carries no levels.
            _runtime.Markets.PriceUpdate(new StockPriceUpdate
            {
                MarketId = held.Id,
                ReceivedTime = _runtime.NowMilliseconds,
                State = current.State,
                InPlay = current.InPlay,
                BetDelay = current.BetDelay,
            });

            // Raised with the watched copy, not the one just read.
            Changed?.Invoke(held);
        }
        catch (OperationCanceledException)
        {
            return;
        }
        catch (ObjectDisposedException)
        {
            return;
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "[Engine] Market poll failed for {MarketId}", watcher.Market.Id);
        }
        finally
        {
            // Cleared on every path, before Leave, so the next tick can read again.
            Volatile.Write(ref watcher.Busy, 0);
            _runtime.Activity.Leave();
        }
    }

    private sealed class Watcher
    {
        public required StockMarket Market { get; init; }
        public Int32 Count { get; set; }
        public required CancellationTokenSource Cts { get; init; }
        public ITimer? Timer { get; set; }

        /// <summary>
        /// A field, not a property, so Interlocked and Volatile can take it by ref.
        /// </summary>
        public Int32 Busy;
    }
}
