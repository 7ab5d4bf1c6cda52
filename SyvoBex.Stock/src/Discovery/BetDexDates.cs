namespace SyvoBex.Stock.Discovery;

/// <summary>Which stretch of the calendar an event listing should cover.</summary>
public enum BetDexDates
{
    /// <summary>
    /// Also matches events with no scheduled start.
    /// </summary>
    All,
    Live,
    Today,
    Tomorrow,
    /// <summary>
    /// From the day after tomorrow onward.
    /// </summary>
    After,
}
