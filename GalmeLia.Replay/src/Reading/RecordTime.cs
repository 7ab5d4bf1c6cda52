using System;

namespace GalmeLia.Replay.Reading;

/// <summary>
/// Recording timestamps: microseconds since the Unix epoch.
/// </summary>
public static class RecordTime
{
    /// <summary>
    /// An instant as microseconds since the Unix epoch.
    /// </summary>
    public static long Micros(DateTimeOffset time) =>
        (time.UtcTicks - DateTimeOffset.UnixEpoch.UtcTicks) / 10;

    /// <summary>
    /// The instant a count of microseconds since the Unix epoch names.
    /// </summary>
    public static DateTimeOffset FromMicros(long micros) =>
        DateTimeOffset.UnixEpoch.AddTicks(micros * 10);
}
