/*
 * Global is the first member, value 0, and so the enum's default.
 */
namespace Betfair.Net;

public enum BetfairJurisdiction
{
    Global,
    Australia,
    Italy,
    Spain,
    Romania,
    Sweden
}
