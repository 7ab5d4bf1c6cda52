namespace GalmeLia.Stock.Games;

/// <summary>
/// A game's scoreboard as a feed reports it: the kind of board, the phase, both sides and, for
/// tennis, the set being played.
/// </summary>
public sealed class StockGameBoard
{
    public StockGameKind Kind { get; init; }
    public StockGamePhase Phase { get; init; }
    public required StockGameSide Home { get; init; }
    public required StockGameSide Away { get; init; }
    public int? CurrentSet { get; init; }
}
