/*
 * Declares immutable value records that hold replay rows: general top-of-book quotes plus tennis
 * trades, tennis top-of-book quotes and tennis score snapshots.
 */
namespace GalmeLia.Replay.Records;

/// <summary>
/// Normalised rows.
/// </summary>
public readonly record struct TopRow(
    long Recv, long? Venue, string Stock, string Market, string Runner,
    decimal? Back, decimal BackSize, decimal? Lay, decimal LaySize);

/// <summary>
/// Ms is required while StockMs may be null; IsBack records which side the trade was on.
/// </summary>
public readonly record struct TennisTradeRow(
    long Ms, long? StockMs, string Key, bool IsBack, decimal Price, decimal Size);

/// <summary>
/// Back and Lay prices may be null while their sizes are always present.
/// </summary>
public readonly record struct TennisTopRow(
    long Ms, long? StockMs, string Key,
    decimal? Back, decimal BackSize, decimal? Lay, decimal LaySize);

/// <summary>
/// Set, set and game counts may be null, while points and serve are kept as strings.
/// </summary>
public readonly record struct TennisScoreRow(
    long Ms, string Key, string Phase, int? Set,
    int? HomeSets, int? AwaySets, int? HomeGames, int? AwayGames,
    string HomePoints, string AwayPoints, string Serve);
