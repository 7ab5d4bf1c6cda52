namespace BetSx.Stock.Discovery;

/// <summary>
/// A query over SX's events scan: one sport, narrowed optionally to one league, to live
/// events, to one bet group, to main lines only, or to today's events.
/// </summary>
public sealed class BetSxBrowse
{
    /// <summary>
    /// The SX sport identifier to scan.
    /// </summary>
    public required int SportId { get; init; }

    /// <summary>
    /// The SX league identifier to narrow the scan to, if any.
    /// </summary>
    public string? LeagueId { get; init; }

    /// <summary>
    /// Whether to narrow the scan to live events.
    /// </summary>
    public bool LiveOnly { get; init; }

    /// <summary>
    /// The SX bet group to narrow the scan to, if any.
    /// </summary>
    public string? Group { get; init; }

    /// <summary>
    /// Whether to narrow the scan to main-line markets only.
    /// </summary>
    public bool MainLinesOnly { get; init; }

    /// <summary>
    /// Whether to narrow the scan to today's events.
    /// </summary>
    public bool TodayOnly { get; init; }
}
