/*
 * Bundles sports, a string-keyed league lookup and events into one immutable record.
 */
namespace SyvoBex.Stock.Discovery;

public sealed record BetDexCatalog(
    IReadOnlyList<BetDexSport> Sports,
    IReadOnlyDictionary<string, BetDexLeague> Leagues,
    IReadOnlyList<BetDexEvent> Events);
