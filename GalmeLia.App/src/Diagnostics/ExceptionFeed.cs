using System.Collections.Generic;

namespace GalmeLia.App.Diagnostics;

/// <summary>One logged exception as the exceptions window lists it.</summary>
public sealed record ExceptionEntry(long Sequence, System.DateTime Time, string Level, string Source, string Message, string Details)
{
    public System.DateTime LocalTime => Time.ToLocalTime();
}

/// <summary>
/// Bounded in-memory buffer of the latest exceptions the log saw, for the exceptions window and
/// the main window's unseen-exceptions mark.
/// </summary>
public sealed class ExceptionFeed
{
    public static readonly ExceptionFeed Instance = new();

    public const int Capacity = 500;

    private readonly object _gate = new();
    private readonly Queue<ExceptionEntry> _entries = new();
    private long _sequence;
    private long _seen;

    public event System.Action? Changed;

    /// <summary>True while an exception was added after the last MarkSeen.</summary>
    public bool HasUnseen
    {
        get
        {
            lock (_gate)
                return _entries.Count > 0 && _sequence > _seen;
        }
    }

    public IReadOnlyList<ExceptionEntry> Snapshot()
    {
        lock (_gate)
            return _entries.ToArray();
    }

    public void Add(System.DateTime time, string level, string source, string message, System.Exception exception)
    {
        lock (_gate)
        {
            _entries.Enqueue(new ExceptionEntry(++_sequence, time, level, source, message, exception.ToString()));
            while (_entries.Count > Capacity)
                _entries.Dequeue();
        }

        Changed?.Invoke();
    }

    public void MarkSeen()
    {
        lock (_gate)
        {
            if (_seen == _sequence)
                return;
            _seen = _sequence;
        }

        Changed?.Invoke();
    }

    public void Clear()
    {
        lock (_gate)
        {
            _entries.Clear();
            _seen = _sequence;
        }

        Changed?.Invoke();
    }
}
