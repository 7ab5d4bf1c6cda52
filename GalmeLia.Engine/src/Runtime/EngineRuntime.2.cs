/*
 * Tracks how much Engine work is in flight so callers can await a quiet point. EngineActivity
 * keeps a locked counter and a task that completes when the count falls to zero. EngineQueue
 * raises the count on each post and lowers it when consumers call Done, when the bounded channel
 * drops an item, or on Close. EngineSchedule holds the count up for each timer run, and
 * EngineRuntime pairs the shared counter with an injectable clock.
 */
using System.Threading.Channels;
using Microsoft.Extensions.Logging;

namespace GalmeLia.Engine.Runtime;

/// <summary>Counts in-flight Engine automation so callers can await quiescence without polling.</summary>
public sealed class EngineActivity
{
    private readonly Lock _lock = new();
    private int _count;
    /// <summary>
    /// Starts completed, and Enter makes a fresh source on each move from zero to one, so waiters
    /// from one busy period are released by the Leave that ends it.
    /// </summary>
    private TaskCompletionSource _idle = Completed();

    public int Pending
    {
        get { using (_lock.EnterScope()) return _count; }
    }

    public bool IsIdle => Pending == 0;

    public void Enter()
    {
        using (_lock.EnterScope())
        {
            // Only the move from zero replaces the source. For example, Enter, Enter, Leave leaves
            // the count at 1 and the task still pending.
            if (_count++ == 0)
            {
                _idle = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            }
        }
    }

    public void Leave(int count = 1)
    {
        if (count <= 0)
        {
            return;
        }

        TaskCompletionSource? idle = null;
        using (_lock.EnterScope())
        {
            // Clamped so surplus Leave calls cannot push the count negative. With a count of 2,
            // Leave(5) gives 0 and completes the waiters.
            _count = Math.Max(0, _count - count);
            if (_count == 0)
            {
                idle = _idle;
            }
        }

        // Completed outside the lock; RunContinuationsAsynchronously keeps waiters' continuations
        // off this thread.
        idle?.TrySetResult();
    }

    public Task WhenIdleAsync(CancellationToken ct = default)
    {
        using (_lock.EnterScope())
        {
            // A caller's token only abandons its own wait through WaitAsync; the shared source
            // stays pending.
            return _count == 0 ? Task.CompletedTask : _idle.Task.WaitAsync(ct);
        }
    }

    /// <summary>Creates a new <see cref="TaskCompletionSource"/> that is already completed.</summary>
    private static TaskCompletionSource Completed()
    {
        TaskCompletionSource source = new();
        source.SetResult();
        return source;
    }
}

/// <summary>A channel whose in-flight element count is mirrored into <see cref="EngineActivity"/>.</summary>
internal sealed class EngineQueue<T>
{
    private readonly Channel<T> _channel;
    private readonly EngineActivity _activity;

    private EngineQueue(Channel<T> channel, EngineActivity activity)
    {
        _channel = channel;
        _activity = activity;
    }

    public static EngineQueue<T> Unbounded(UnboundedChannelOptions options, EngineActivity activity)
    {
        return new(Channel.CreateUnbounded<T>(options), activity);
    }

    public static EngineQueue<T> Latest(BoundedChannelOptions options, EngineActivity activity)
    {
        // The drop callback balances the Enter made in Post for each item the bounded channel
        // discards.
        return new(Channel.CreateBounded<T>(options, _ => activity.Leave()), activity);
    }

    public ChannelReader<T> Reader => _channel.Reader;

    public void Post(T item)
    {
        // Raised before the write so a reader that takes the item and calls Done at once cannot
        // lower the count first; a rejected write undoes it.
        _activity.Enter();
        if (!_channel.Writer.TryWrite(item))
        {
            _activity.Leave();
        }
    }

    /// <summary>
    /// Each item read from Reader must be matched here, or the activity never goes idle.
    /// </summary>
    public void Done(int count = 1)
    {
        _activity.Leave(count);
    }

    public void Complete()
    {
        _channel.Writer.TryComplete();
    }

    public void Close()
    {
        Complete();

        // Unread items will never reach Done, so their counts are released together in one Leave.
        int pending = 0;
        while (_channel.Reader.TryRead(out _))
        {
            pending++;
        }

        _activity.Leave(pending);
    }
}

/// <summary>Dependency-injected timing for every Engine boundary.</summary>
public sealed record EngineRuntime(TimeProvider Clock, EngineActivity Activity)
{
    public static EngineRuntime CreateSystem() => new(TimeProvider.System, new EngineActivity());

    public DateTimeOffset Now => Clock.GetUtcNow();

    public DateTime UtcNow => Clock.GetUtcNow().UtcDateTime;

    public long NowMilliseconds => Clock.GetUtcNow().ToUnixTimeMilliseconds();
}

/// <summary>A repeating timer that does not overlap itself and stops once its token is cancelled.</summary>
public sealed class EngineSchedule : IDisposable
{
    private readonly EngineRuntime _runtime;
    private readonly Func<CancellationToken, Task> _work;
    private readonly Microsoft.Extensions.Logging.ILogger _logger;
    private readonly CancellationToken _ct;
    private readonly ITimer _timer;
    private int _busy;

    public EngineSchedule(EngineRuntime runtime, TimeSpan period, Func<CancellationToken, Task> work,
        Microsoft.Extensions.Logging.ILogger logger, CancellationToken ct)
    {
        _runtime = runtime;
        _work = work;
        _logger = logger;
        _ct = ct;
        // A due time of zero runs the work at once, then once every period.
        _timer = runtime.Clock.CreateTimer(_ => Run(), null, TimeSpan.Zero, period);
    }

    public void Dispose() => _timer.Dispose();

    private void Run()
    {
        if (_ct.IsCancellationRequested)
        {
            // Cancellation is seen on the next tick, and the timer then disposes itself.
            _timer.Dispose();
            return;
        }

        // A tick that arrives while the previous run is still busy is skipped, not queued.
        if (Interlocked.Exchange(ref _busy, 1) == 1)
        {
            return;
        }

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
        {
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "[Engine] Scheduled work failed");
        }
        finally
        {
            // Cleared after both success and failure so the next tick can run; cancellation is
            // swallowed without logging.
            Volatile.Write(ref _busy, 0);
            _runtime.Activity.Leave();
        }
    }
}
