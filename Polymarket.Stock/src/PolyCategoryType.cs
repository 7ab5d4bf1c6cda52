/*
 * Browse categories; PolyTaxonomy.Slug maps each to its slug.
 */
namespace Polymarket.Stock;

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
    Elections,
}
