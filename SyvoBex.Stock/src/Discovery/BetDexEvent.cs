/*
 * An event with an optional league, an optional start time and an in-play flag.
 */
namespace SyvoBex.Stock.Discovery;

public sealed record BetDexEvent(string Id, string Name, string? LeagueId, DateTimeOffset? StartAt, bool InPlay);
