using System;

namespace Betfair.Stock.Discovery;

/// <summary>
/// Truncates Betfair times to whole seconds, in UTC.
/// </summary>
internal static class BetfairTimes
{
    /// <summary>The time in UTC, truncated to whole seconds.</summary>
    public static DateTimeOffset Whole(DateTimeOffset time)
    {
        var utc = time.UtcDateTime;
        // Dropping the sub-second tick remainder truncates rather than rounds, so 12:00:05.7
        // becomes 12:00:05.
        return new DateTimeOffset(utc.Ticks - utc.Ticks % TimeSpan.TicksPerSecond, TimeSpan.Zero);
    }
}
