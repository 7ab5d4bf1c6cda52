/*
 * Counts pending work across threads and lets callers await the count falling back to zero. Enter
 * and Leave change the count under one lock. A new task source is made on each rise from zero and
 * completed, outside the lock, on each fall to zero.
 */
using System.Threading;

namespace GalmeLia.Engine.Runtime;

public sealed class EngineActivity
{
    private readonly Lock _lock = new();

    private int _count;
    /// <summary>
    /// Starts completed, so awaiting before any Enter returns at once.
    /// </summary>
    private TaskCompletionSource _idle = Completed();

    public int Pending
    {
        get
        {
            lock (_lock)
            {
                return _count;
            }
        }
    }

    public bool IsIdle => Pending == 0;

    public void Enter()
    {
        lock (_lock)
        {
            // Only the step up from zero replaces the idle task; nested entries share it.
            if (_count++ > 0) return;

            _idle = new(TaskCreationOptions.RunContinuationsAsynchronously);
        }
    }

    public void Leave(int count = 1)
    {
        if (count <= 0) return;

        TaskCompletionSource? idle = null;

        lock (_lock)
        {
            // Clamped at zero: with a count of 2, Leave(5) gives 0 and completes the idle task.
            _count = Math.Max(0, _count - count);
            if (_count == 0) idle = _idle;
        }

        idle?.TrySetResult();
    }

    public Task WhenIdleAsync(CancellationToken ct = default)
    {
        lock (_lock)
        {
            return _count == 0 ? Task.CompletedTask : _idle.Task.WaitAsync(ct);
        }
    }

    private static TaskCompletionSource Completed()
    {
        TaskCompletionSource source = new();
        source.SetResult();
        return source;
    }
}
