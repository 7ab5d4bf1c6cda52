namespace Betfair.Stock.Account;

/// <summary>
/// An exposure on one runner of a Betfair market, with the back and
/// lay stakes and prices behind it.
/// </summary>
public sealed record BetfairExposure(
    string RunnerId,
    string Title,
    decimal Amount,
    decimal BackStake,
    decimal BackPrice,
    decimal LayStake,
    decimal LayPrice);
