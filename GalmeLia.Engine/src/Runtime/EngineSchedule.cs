/*
 * Runs an async job on a timer from the runtime clock, first at once and then every period. A tick
 * is skipped while the previous run is still going. Each run is counted in the runtime's activity,
 * so idle waits include it. Once the token is cancelled, the next tick stops the timer.
 */
using Microsoft.Extensions.Logging;
using System.Threading;

namespace GalmeLia.Engine.Runtime;

public sealed class EngineSchedule : IDisposable
{
    private readonly EngineRuntime _runtime;
    private readonly Func<CancellationToken, Task> _work;
    private readonly ILogger _logger;
    private readonly CancellationToken _ct;
    private readonly ITimer _timer;

    private int _busy;

    public EngineSchedule(
        EngineRuntime runtime,
        TimeSpan period,
        Func<CancellationToken, Task> work,
        ILogger logger,
        CancellationToken ct
    )
    {
        _runtime = runtime;
        _work = work;
        _logger = logger;
        _ct = ct;
        _timer = runtime.Clock.CreateTimer(_ => Run(), null, TimeSpan.Zero, period);
    }

    public void Dispose() => _timer.Dispose();

    private void Run()
    {
        if (_ct.IsCancellationRequested)
        {
            _timer.Dispose();
            return;
        }

        // Exchange returns the old flag; 1 means a run is in flight, so this tick is dropped
        // rather than overlapping it.
        if (Interlocked.Exchange(ref _busy, 1) == 1) return;

        // Entered here and left in the finally, so every started run is balanced.
        _runtime.Activity.Enter();
        _ = ExecuteAsync();
    }

    private async Task ExecuteAsync()
    {
        try
        {
            await _work(_ct).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        { }
        catch (Exception ex)
        {
            // Failures are logged and swallowed, so later ticks still run; cancellation ends a run
            // silently.
            _logger.LogError(ex, "[Engine] Scheduled work failed");
        }
        finally
        {
            Volatile.Write(ref _busy, 0);
            _runtime.Activity.Leave();
        }
    }
}
