using System.Globalization;

namespace Polymarket.Stock.Market;

/// <summary>
/// Iso keeps whole seconds in UTC; any sub-second part of the input is dropped.
/// </summary>
internal static class PolyTimes
{
    /// <summary>
    /// Uses the current culture. Null or unreadable input gives null.
    /// </summary>
    public static DateTimeOffset? Parse(string iso) => DateTimeOffset.TryParse(iso, out var time) ? time : null;

    // Unix seconds, else a date string
    public static DateTimeOffset? ParseMatch(string raw) => long.TryParse(raw, out var seconds) && seconds > 0 ? DateTimeOffset.FromUnixTimeSeconds(seconds) : Parse(raw);

    // Positive Unix ms, else null
    public static long? Millis(long? milliseconds) => milliseconds is > 0 ? milliseconds : null;

    // Unix ms to ISO string
    public static string Iso(long milliseconds) => DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
}
