using Betfair.Net.Score;

namespace Betfair.Stock.Games;

/// <summary>
/// What the score poll remembers of one watched event between rounds.
/// </summary>
public sealed class BetfairGameWatch
{
    /// <summary>Home score, away score and match status as one key, to notice a change.</summary>
    public string? Score { get; set; }

    /// <summary>When the timeline was last read; the default means never.</summary>
    public DateTimeOffset TimelineAt { get; set; }

    /// <summary>The last timeline read, null until one succeeds.</summary>
    public List<ScoreUpdate>? Timeline { get; set; }
}
