namespace Betfair.Stock.Account;

/// <summary>
/// A position in a Betfair market with its per-runner exposures.
/// </summary>
public sealed class BetfairPosition : GalmeLia.Stock.Account.StockPosition
{
    /// <summary>The exposures on the market's runners.</summary>
    public required IReadOnlyList<BetfairExposure> Exposures { get; init; }

    /// <summary>
    /// The sport the market is under, when known.
    /// </summary>
    public string? SportId { get; init; }

    /// <summary>The sport's name, likewise.</summary>
    public string? SportName { get; init; }
}
