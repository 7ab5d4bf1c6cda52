/*
 * Venue kinds; StockFactory builds only Polymarket, others throw ArgumentException.
 */
namespace GalmeLia.Api;

public enum StockType
{
    BetDex = 1,
    BetSx = 2,
    Polymarket = 3,
}
