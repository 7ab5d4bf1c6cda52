namespace GalmeLia.Stock.Discovery;

/// How a node listing is ordered. <c>Volume</c> puts the biggest draw first;
/// <c>StartTime</c> puts the soonest first.
public enum StockNodeSort
{
    /// <summary>
    /// Volume is member zero and so the default ordering.
    /// </summary>
    Volume,
    StartTime,

    // Names the feeds use for StartTime.
    Time = StartTime,
    StartsAt = StartTime,
    ByTime = StartTime,
}
