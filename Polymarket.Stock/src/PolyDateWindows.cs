using GalmeLia.Stock;
namespace Polymarket.Stock;
/// <summary>
/// <see cref="StockMarketsQuery.Dates"/> rendered as Gamma query filters. <see cref="PolyDates.Live"/> caps
/// <c>start_date</c> at the current instant. <see cref="PolyDates.Today"/> and <see cref="PolyDates.Tomorrow"/> each
/// filter <c>event_date</c> on their local calendar day.
/// </summary>
public static class PolyDateWindows
{
    /// <summary>The <c>(key, value)</c> query pairs whose intersection is the slot.</summary>
    public static IEnumerable<(string Key, string Value)> Wire(PolyDates dates)
    {
        // The calendar day comes from the local clock, so Today and Tomorrow turn over at local
        // midnight, not UTC midnight.
        DateTime today = DateTimeOffset.Now.Date;
        switch (dates)
        {
            // Live yields only an upper bound on start_date: anything already started qualifies,
            // with no lower bound.
            case PolyDates.Live:
                yield return ("start_date_max", Wire(DateTimeOffset.Now));
                break;
            case PolyDates.Today:
                yield return Day(today);
                break;
            // Later has no case here and yields no pairs; its bound comes from LocalFrom instead.
            case PolyDates.Tomorrow:
                yield return Day(today.AddDays(1));
                break;
        }
    }

    /// <summary>
    /// The local lower bound of a slot. For <see cref="PolyDates.After"/> it is midnight at the start of the day
    /// after tomorrow, at the local offset. Every other slot gets <c>null</c>.
    /// </summary>
    public static DateTimeOffset? LocalFrom(PolyDates dates)
        => dates == PolyDates.After
            ? new DateTimeOffset(DateTimeOffset.Now.Date.AddDays(2), DateTimeOffset.Now.Offset)
            : null;

    /// <summary>
    /// The event_date filter is a bare local date string, unlike the UTC timestamp used for Live.
    /// </summary>
    private static (string, string) Day(DateTime day)
        => ("event_date", day.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));

    // Gamma wants UTC; a DateTimeOffset's ToString would keep the local offset and the window would land half a day out.
    private static string Wire(DateTimeOffset moment)
        => moment.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
}
