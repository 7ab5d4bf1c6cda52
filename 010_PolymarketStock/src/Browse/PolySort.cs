namespace Polymarket.Stock.Browse;

/// <summary>
/// First member, so the default value; PolySorts also falls back to it.
/// </summary>
public enum PolySort
{
    Volume24Hr,
    Volume,
    Liquidity,
    Newest,
    EndingSoon,
    Competitive
}
