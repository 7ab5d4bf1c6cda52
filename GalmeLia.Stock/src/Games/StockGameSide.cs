namespace GalmeLia.Stock.Games;

/// <summary>
/// One side of a game board. Tennis fills Sets, SetGames, Games and IsServing; other sports fill
/// Goals. Score is the side's score as the feed shows it.
/// </summary>
public sealed class StockGameSide
{
    public string? Name { get; init; }
    public string? Score { get; init; }
    public int? Goals { get; init; }
    public int? Sets { get; init; }
    public int? Games { get; init; }
    /// <summary>Games won in each set so far, first set first.</summary>
    public IReadOnlyList<int> SetGames { get; init; } = [];
    public bool IsServing { get; init; }
    /// <summary>Tennis match statistics, where the feed reports them.</summary>
    public int? Aces { get; init; }
    public int? DoubleFaults { get; init; }
    public int? Breaks { get; init; }
}
