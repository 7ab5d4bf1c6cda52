/*
 * Kinds of in-game event; Other is zero, so it is the default.
 */
namespace GalmeLia.Stock.Games;

public enum StockGameEventKind
{
    Other = 0,

    KickOff,

    Goal,

    Penalty,

    OwnGoal,

    YellowCard,

    RedCard,

    HalfTime,

    SecondHalf,

    FullTime
}
