/*
 * Holds browse filter criteria: a required sport id, plus an optional league, a date window and
 * search text.
 */
namespace SyvoBex.Stock.Discovery;

public sealed class BetDexBrowse
{
    public required string SportId { get; init; }
    public string? LeagueId { get; init; }
    public BetDexDates Dates { get; init; }
    public string? Search { get; init; }
}
