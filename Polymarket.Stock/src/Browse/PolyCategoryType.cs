/*
 * Lists the twelve browse categories that PolyTaxonomy.Slug turns into slugs.
 */
namespace Polymarket.Stock.Browse;

public enum PolyCategoryType
{
    Politics,
    Sports,
    Crypto,
    Finance,
    Geopolitics,
    Earnings,
    Tech,
    Culture,
    World,
    Economy,
    Science,
    Elections
}
