/*
 * Translates a PolyDates choice into query parameters and a local start bound. Wire yields
 * start_date_max for Live and an event_date day for Today or Tomorrow. LocalFrom gives midnight
 * two days ahead only for After. All yields neither a parameter nor a bound.
 */
namespace Polymarket.Stock.Browse;

public static class PolyDateWindows
{
    public static IEnumerable<(string Name, string Value)> Wire(PolyDates dates)
    {
        // The local calendar date is used, so Today and Tomorrow follow the machine's time zone.
        var today = DateTimeOffset.Now.Date;

        switch (dates)
        {
            case PolyDates.Live:
                yield return ("start_date_max", Wire(DateTimeOffset.Now));
                break;

            case PolyDates.Today:
                yield return Day(today);
                break;

            case PolyDates.Tomorrow:
                yield return Day(today.AddDays(1));
                break;
        }
    }

    public static DateTimeOffset? LocalFrom(PolyDates dates) => dates switch
    {
        PolyDates.After => new DateTimeOffset(DateTimeOffset.Now.Date.AddDays(2), DateTimeOffset.Now.Offset),
        _ => null
    };

    private static (string, string) Day(DateTime day) => ("event_date", day.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));

    /// <summary>
    /// Instants are sent in UTC with a Z suffix, so 18:30 at +02:00 becomes 16:30:00Z.
    /// </summary>
    private static string Wire(DateTimeOffset moment) => moment.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
}
