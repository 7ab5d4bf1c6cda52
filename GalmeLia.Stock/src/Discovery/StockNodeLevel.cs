namespace GalmeLia.Stock.Discovery;

/// Where a drill-down row sits — the orchestrator drills type → event → market
/// and stops at the level each feed goes to.
public enum StockNodeLevel
{
    /// <summary>
    /// Member order follows the drill-down: Type above Event above Market.
    /// </summary>
    Type,
    Event,
    Market,

    // Names the feeds use for the top level.
    Sport = Type,
    Category = Type,
    Group = Type,
}
