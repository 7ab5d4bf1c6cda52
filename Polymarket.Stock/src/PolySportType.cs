/*
 * Sport filters; All maps to no tag, adding no league.
 */
namespace Polymarket.Stock;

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
    Ufc,
}
