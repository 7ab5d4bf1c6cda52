/*
 * Scope choice, which PolyScopes applies only to the sports category.
 */
namespace Polymarket.Stock.Browse;

public enum PolyScope
{
    All,
    Matches,
    Futures
}
