/*
 * Keeps the most recent log lines in memory for display, dropping the oldest beyond Capacity. Add
 * and Snapshot share one lock, so a snapshot is a consistent copy. Added fires after the lock is
 * released, on the thread that called Add.
 */
using System.Collections.Generic;

namespace GalmeLia.App.Logging;

public sealed record LogLine(long Sequence, System.DateTime Time, string Level, string Source, string Message)
{
    /// <summary>
    /// LogFeedTarget stores Time in UTC, so this converts it for display.
    /// </summary>
    public System.DateTime LocalTime => Time.ToLocalTime();
}

public sealed class LogFeed
{
    public static readonly LogFeed Instance = new();

    public const int Capacity = 2000;

    private readonly object _gate = new();
    private readonly Queue<LogLine> _lines = new();
    /// <summary>
    /// Starts at 1 and keeps rising after lines are dropped, so a number identifies one line across
    /// snapshots.
    /// </summary>
    private long _sequence;

    public event System.Action? Added;

    public IReadOnlyList<LogLine> Snapshot()
    {
        lock (_gate)
            return _lines.ToArray();
    }

    public void Add(System.DateTime time, string level, string source, string message)
    {
        lock (_gate)
        {
            _lines.Enqueue(new LogLine(++_sequence, time, level, source, message));
            while (_lines.Count > Capacity)
                _lines.Dequeue();
        }

        Added?.Invoke();
    }
}
