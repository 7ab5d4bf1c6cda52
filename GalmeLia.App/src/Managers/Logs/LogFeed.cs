namespace GalmeLia.App.Managers.Logs;

/// <summary>
/// A bounded in-memory feed of every log event the application emits. The log window listens to it
/// for as long as it is open, so closing the window stops the view without stopping logging itself.
/// </summary>
public sealed class LogFeed
{
    public const int Capacity = 2000;

    private readonly object _gate = new();
    private readonly Queue<LogLine> _lines = new();
    private long _sequence;

    /// <summary>The feed used by the application.</summary>
    public static readonly LogFeed Instance = new();

    /// <summary>Raised on the logging thread for every line added, so consumers must marshal the UI work.</summary>
    public event Action? Added;

    /// <summary>The lines currently held, oldest first.</summary>
    public IReadOnlyList<LogLine> Snapshot()
    {
        lock (_gate)
            return _lines.ToArray();
    }

    /// <summary>
    /// Records one event. Called from the logging thread, so it never touches UI state and never
    /// throws - a reader must never break logging itself.
    /// </summary>
    public void Add(DateTime time, string level, string source, string message)
    {
        lock (_gate)
        {
            _lines.Enqueue(new LogLine(++_sequence, time, level, source, message));
            // Oldest lines go first. The 2001st line evicts the one with sequence 1, but the
            // sequence keeps rising, so a reader can still tell which lines are new.
            while (_lines.Count > Capacity)
                _lines.Dequeue();
        }

        // Invoked after the lock is released, so handlers never run while holding _gate.
        Added?.Invoke();
    }
}
