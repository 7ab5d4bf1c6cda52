namespace GalmeLia.Stock.Games;

/// Which side an event is credited to.
public enum StockGameTeam
{
    /// Nobody in particular.
    None,

    Home,

    Away
}
