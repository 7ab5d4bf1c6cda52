/*
 * Which side a bet takes, back or lay; zero, the default, is Unknown.
 */
namespace Betfair.Net.Api.Enums;

public enum BetfairSide
{
    Unknown = 0,
    Back = 1,
    Lay = 2
}
