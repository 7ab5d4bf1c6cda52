/*
 * Date windows for browsing; PolyDateWindows turns each into parameters or a bound.
 */
namespace Polymarket.Stock.Browse;

public enum PolyDates
{
    All,
    Live,
    Today,
    Tomorrow,
    After
}
