namespace GalmeLia.Stock.Markets.Types;

/// What the core market asks.
public enum StockMarketKind
{
    /// Pick the winning outcome.
    MatchOdds,

    /// Pick the team given a goal advantage.
    Handicap,

    /// <summary>
    /// MatchOdds is member zero, so an unset kind reads as MatchOdds.
    /// </summary>
    Totals,

    Winner,

    Other,
}
