/*
 * Sort choices; PolySorts maps each to a wire field and direction.
 */
namespace Polymarket.Stock.Browse;

public enum PolySort
{
    Volume24h,
    Volume,
    Liquidity,
    Newest,
    EndingSoon,
    Competitive,
    /// <summary>Earliest start first.</summary>
    Start
}
