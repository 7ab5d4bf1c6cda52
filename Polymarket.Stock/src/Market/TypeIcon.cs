/*
 * Icon kinds for markets, with Other as the zero default, then general topics, then sports.
 */
namespace Polymarket.Stock.Market;

public enum TypeIcon
{
    Other,

    Politics,
    Elections,
    Geopolitics,
    World,
    Economy,
    Finance,
    Crypto,
    Tech,
    Culture,
    News,

    Sports,
    Soccer,
    Basketball,
    Baseball,
    AmericanFootball,
    IceHockey,
    Tennis,
    Combat,
    Golf,
    Cricket,
    Racing,
    Esports
}
