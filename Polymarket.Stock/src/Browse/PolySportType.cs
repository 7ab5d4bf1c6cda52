/*
 * Sports filters; PolyTaxonomy.TagId gives each a tag id, and All gets none.
 */
namespace Polymarket.Stock.Browse;

public enum PolySportType
{
    All,

    Baseball,
    Basketball,
    Boxing,
    CollegeFootball,
    Cricket,
    Esports,
    Formula1,
    Hockey,
    Nfl,
    Soccer,
    Tennis,
    Ufc
}
