namespace Betfair.Net.Api;

/// <summary>
/// Common <c>marketProjection</c> values for <c>listMarketCatalogue</c>.
/// </summary>
public static class MarketProjection
{
    /// <summary>
    /// Goes into ListMarketCatalogueRequest.MarketProjection.
    /// </summary>
    public const string Competition = "COMPETITION";
    public const string Event = "EVENT";
    public const string EventType = "EVENT_TYPE";
    public const string MarketStartTime = "MARKET_START_TIME";
    public const string MarketDescription = "MARKET_DESCRIPTION";
    public const string RunnerDescription = "RUNNER_DESCRIPTION";
}

/// <summary>
/// Sort orders for market catalogue queries.
/// </summary>
public static class MarketSort
{
    /// <summary>
    /// Goes into ListMarketCatalogueRequest.Sort.
    /// </summary>
    public const string FirstToStart = "FIRST_TO_START";
    public const string MaximumTraded = "MAXIMUM_TRADED";
}

/// <summary>
/// Order projection for <c>listMarketBook</c>.
/// </summary>
public static class OrderProjection
{
    /// <summary>
    /// Used by ListMarketBookRequest and ListCurrentOrdersRequest OrderProjection.
    /// </summary>
    public const string All = "ALL";
    public const string Executable = "EXECUTABLE";
}

/// <summary>
/// <c>priceData</c> values for <c>listMarketBook</c>.
/// </summary>
public static class PriceData
{
    /// <summary>
    /// Goes into PriceProjection.PriceData; several may be combined in the list.
    /// </summary>
    public const string BestOffers = "EX_BEST_OFFERS";
    public const string AllOffers = "EX_ALL_OFFERS";
    public const string Traded = "EX_TRADED";
}
