/*
 * Named constants for the wire strings that request objects put in their projection, sort and
 * price-data fields, so callers pick a constant instead of typing the raw value.
 */
namespace Betfair.Net.Api;

/// <summary>Values for listMarketCatalogue marketProjection.</summary>
public static class MarketProjection
{
    public const string Competition = "COMPETITION";
    public const string Event = "EVENT";
    public const string EventType = "EVENT_TYPE";
    public const string MarketStartTime = "MARKET_START_TIME";
    public const string MarketDescription = "MARKET_DESCRIPTION";
    public const string RunnerDescription = "RUNNER_DESCRIPTION";
}

/// <summary>Values for listMarketCatalogue sort.</summary>
public static class MarketSort
{
    public const string FirstToStart = "FIRST_TO_START";
    public const string MaximumTraded = "MAXIMUM_TRADED";
}

/// <summary>Values for orderProjection.</summary>
public static class OrderProjection
{
    public const string All = "ALL";
    public const string Executable = "EXECUTABLE";
}

/// <summary>Values for priceProjection priceData.</summary>
public static class PriceData
{
    /// <summary>
    /// These go into PriceProjection.PriceData, which is a list, so one request can combine several
    /// of them.
    /// </summary>
    public const string BestOffers = "EX_BEST_OFFERS";
    public const string AllOffers = "EX_ALL_OFFERS";
    public const string Traded = "EX_TRADED";
}
