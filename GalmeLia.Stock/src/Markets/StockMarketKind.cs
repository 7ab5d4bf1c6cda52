namespace GalmeLia.Stock.Markets;

/// Which market a trading title belongs to.
///
/// Each exchange maps its own names onto these once at the edge. Any unrecognised name reads as Other.
public enum StockMarketKind
{
    MatchOdds,

    Handicap,

    Totals,

    Winner,

    /// <summary>
    /// Catches every exchange name not mapped to a known kind.
    /// </summary>
    Other,

    // Names the exchanges use for the kinds above.
    OverUnder = Totals,
    Over = Totals,
    Future = Winner,
    Field = Winner,
}
