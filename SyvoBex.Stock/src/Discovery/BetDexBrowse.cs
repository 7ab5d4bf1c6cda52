using GalmeLia.Stock.Discovery;

namespace SyvoBex.Stock.Discovery;

/// <summary>
/// A browse of the portal: the place to be, optional narrowing.
/// </summary>
public sealed class BetDexBrowse
{
    /// <summary>
    /// A browse cannot be built without a sport; LeagueId, Dates and Search may stay null.
    /// </summary>
    public required string SportId { get; init; }

    public string? LeagueId { get; init; }

    public BetDexDates? Dates { get; init; }

    public string? Search { get; init; }
}
