namespace GalmeLia.Replay.Running;

/// <summary>
/// A clock the replay drives, so the engine's own pacing runs in the tape's
/// time rather than the wall's.
///
/// <para>The engine is full of periodic work. Under a wall clock a replay would
/// either wait for it in real time or miss it; here <see cref="GetUtcNow"/>
/// is the clock's position, and it moves only when the replay moves it.</para>
///
/// <para>Moving the clock is what runs the engine's timers: when nothing is
/// scheduled the clock stands still, and <see cref="HourRun"/> waits for the
/// engine to go quiet in between. No sleeping, and a run that always replays in
/// the same order.</para>
/// </summary>
public sealed class ReplayClock : TimeProvider
{
  private DateTimeOffset _now;
  private readonly Lock _lock = new();
  private readonly List<ReplayTimer> _timers = [];

  public ReplayClock(DateTimeOffset start) => _now = start;

  /// <summary>
  /// Timestamps are UTC ticks, so the frequency is ticks per second.
  /// </summary>
  public override long TimestampFrequency => TimeSpan.TicksPerSecond;

  public override DateTimeOffset GetUtcNow()
  {
    using (_lock.EnterScope()) return _now;
  }

  public override long GetTimestamp() => GetUtcNow().UtcTicks;

  public override ITimer CreateTimer(TimerCallback callback, object? state,
    TimeSpan dueTime, TimeSpan period)
  {
    var timer = new ReplayTimer(this, callback, state);
    // The timer is registered before it is armed; until then it has no due time and is never
    // picked.
    using (_lock.EnterScope()) _timers.Add(timer);
    timer.Change(dueTime, period);
    return timer;
  }

  /// <summary>
  /// Moves the clock to <paramref name="time"/>, firing every timer due on the
  /// way in order. A timer that re-arms for a time the clock is still passing
  /// fires again.
  ///
  /// <para>The earliest due timer is picked, the clock moved to it and the timer
  /// re-armed under the lock; its callback runs outside it.</para>
  /// </summary>
  public void AdvanceTo(DateTimeOffset time)
  {
    while (true)
    {
      ReplayTimer? due = null;
      using (_lock.EnterScope())
      {
        // The earliest due timer wins; on a tie the first one registered fires first.
        foreach (var t in _timers)
          if (t.Due is { } d && d <= time
              && (due is null || d < due.Due!.Value))
            due = t;

        if (due is null)
        {
          // The clock only moves forward; a target earlier than now leaves it unchanged.
          if (time > _now) _now = time;
          return;
        }

        // A timer that fell due before the current position fires at the current time.
        if (due.Due!.Value > _now) _now = due.Due!.Value;
        // The timer is re-armed before its callback, so a change the callback makes wins. The
        // period counts from the due time: due at 10:00:00 with a 5 s period, it next falls due at
        // 10:00:05.
        due.Fired();
      }

      // The callback runs outside the lock, so no lock is held while engine code runs.
      due.Invoke();
    }
  }

  /// <summary>The current position, read by the timers when they are armed.</summary>
  internal DateTimeOffset Now { get { using (_lock.EnterScope()) return _now; } }

  internal void Remove(ReplayTimer timer)
  {
    using (_lock.EnterScope()) _timers.Remove(timer);
  }

  internal Lock Gate => _lock;
}

/// <summary>The replay clock's timer, driven by <see cref="ReplayClock.AdvanceTo"/>.</summary>
public sealed class ReplayTimer : ITimer
{
  private readonly ReplayClock _clock;
  private readonly TimerCallback _callback;
  private readonly object? _state;
  private TimeSpan _period;

  internal ReplayTimer(ReplayClock clock, TimerCallback callback, object? state)
  {
    _clock = clock;
    _callback = callback;
    _state = state;
  }

  internal DateTimeOffset? Due { get; private set; }

  public bool Change(TimeSpan dueTime, TimeSpan period)
  {
    using (_clock.Gate.EnterScope())
    {
      _period = period;
      // An infinite due time disarms the timer. Otherwise the due time is relative to the clock's
      // position, not the wall.
      Due = dueTime == Timeout.InfiniteTimeSpan ? null : _clock.Now + dueTime;
    }
    return true;
  }

  public void Dispose()
  {
    using (_clock.Gate.EnterScope()) Due = null;
    _clock.Remove(this);
  }

  public ValueTask DisposeAsync()
  {
    Dispose();
    return ValueTask.CompletedTask;
  }

  /// <summary>
  /// A period of zero or infinite makes the timer fire once.
  /// </summary>
  internal void Fired()
    => Due = _period > TimeSpan.Zero && _period != Timeout.InfiniteTimeSpan
      ? Due + _period
      : null;

  internal void Invoke() => _callback(_state);
}
