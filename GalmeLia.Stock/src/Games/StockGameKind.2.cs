/*
 * Sports a game can be; Other is zero, so it is the default.
 */
namespace GalmeLia.Stock.Games;

public enum StockGameKind
{
    Other = 0,

    Football,

    Tennis
}
