namespace GalmeLia.Tennis;

/// <summary>
/// The ruleset: sets needed to win, games in a set, and the tiebreak targets.
/// </summary>
public sealed record TennisFormat(
    int SetsToWin,
    int GamesInSet,
    int TiebreakTarget,
    int FinalTiebreakTarget)
{
    /// <summary>Best of three sets, every tiebreak to seven.</summary>
    public static TennisFormat BestOfThree { get; } = new(2, 6, 7, 7);

    /// <summary>Best of five sets, the final set's tiebreak to ten.</summary>
    public static TennisFormat BestOfFive { get; } = new(3, 6, 7, 10);
}
