namespace BetSx.Stock.Discovery;

/// <summary>
/// The query parameters of a browse: a page of one hundred events, optionally narrowed to one
/// bet group, to main lines only, or to live events.
/// </summary>
internal static class BetSxBrowseExtensions
{
    /// <summary>
    /// The query for this browse.
    /// </summary>
    public static List<(string Key, string Value)> ToQuery(this BetSxBrowse browse)
    {
        // A positive integer formats as plain digits in any culture.
        List<(string, string)> query = [("pageSize", 100.ToString())];

        if (browse.Group is not null)
        {
            query.Add(("betGroup", browse.Group));
        }

        if (browse.MainLinesOnly)
        {
            // Flags are added only when they are set; false flags are left out rather than sent as
            // "false".
            query.Add(("onlyMainLine", "true"));
        }

        if (browse.LiveOnly)
        {
            query.Add(("liveOnly", "true"));
        }

        return query;
    }
}
