/*
 * Decides whether an event falls in a date window. All accepts every event and Live checks the
 * in-play flag; the calendar windows compare the event's start date in local time with today.
 */
namespace SyvoBex.Stock.Discovery;

public static class BetDexDateWindows
{
    public static bool Holds(BetDexDates dates, BetDexEvent e)
    {
        if (dates == BetDexDates.All)
            return true;
        if (dates == BetDexDates.Live)
            return e.InPlay;

        var offset = e.StartAt;
        // An event with no start time fails every window except All and Live.
        if (offset is null)
            return false;

        var local = offset.Value.ToLocalTime();
        var day = local.Date;
        var today = DateTime.Today;
        return dates switch
        {
            BetDexDates.Today => day == today,
            BetDexDates.Tomorrow => day == today.AddDays(1),
            BetDexDates.After => day >= today.AddDays(2),
            _ => true
        };
    }
}
