/*
 * Declares two immutable records for stored data: StoredPrint, keyed by market and runner, and
 * StoredScore, keyed by market. Stock and MarketId are required, so any object initializer that
 * omits them fails to compile. Records compare by value, so two instances with equal fields are
 * equal.
 */
using GalmeLia.Stock;

namespace GalmeLia.App.Automation;

public sealed record StoredPrint
{
    public required StockType Stock { get; init; }
    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }
    public long Time { get; init; }
    /// <summary>
    /// Unlike Time, this may be null, so a print can lack a publish time.
    /// </summary>
    public long? TimePublish { get; init; }
    public int Side { get; init; }
    public decimal Price { get; init; }
    public decimal Size { get; init; }
}

public sealed record StoredScore
{
    public required StockType Stock { get; init; }
    public required string MarketId { get; init; }
    public long Time { get; init; }
    public int Phase { get; init; }
    /// <summary>
    /// Nullable score fields let a snapshot mark a value as absent (null), which stays distinct
    /// from a real zero.
    /// </summary>
    public int? CurrentSet { get; init; }
    public int? HomeSets { get; init; }
    public int? AwaySets { get; init; }
    public int? HomeGames { get; init; }
    public int? AwayGames { get; init; }
    public int? HomePoints { get; init; }
    public int? AwayPoints { get; init; }
    /// <summary>
    /// Serve is not nullable, so it defaults to 0 when unset.
    /// </summary>
    public int Serve { get; init; }
    public string? HomeSetGames { get; init; }
    public string? AwaySetGames { get; init; }
    public int? HomeAces { get; init; }
    public int? AwayAces { get; init; }
    public int? HomeDoubleFaults { get; init; }
    public int? AwayDoubleFaults { get; init; }
    public int? HomeBreaks { get; init; }
    public int? AwayBreaks { get; init; }
}
