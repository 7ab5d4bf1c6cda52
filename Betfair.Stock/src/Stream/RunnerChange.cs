namespace Betfair.Stock.Stream;

/// <summary>Per-runner change within a <see cref="MarketChange"/>.</summary>
public sealed class RunnerChange
{
    /// <summary>
    /// ToUpdate reads only Id, Atb, Atl and Trd; Hc, Ltp and Tv go unused there, and Tv stays in
    /// GBP.
    /// </summary>
    public long Id { get; set; }

    /// <summary>Handicap (asian handicap markets only; absent for the vast majority).</summary>
    public decimal? Hc { get; set; }

    /// <summary>Available to back: [price, size] rungs.</summary>
    public List<decimal[]>? Atb { get; set; }

    /// <summary>Available to lay: [price, size] rungs.</summary>
    public List<decimal[]>? Atl { get; set; }

    /// <summary>Traded volume by price ([price, size]).</summary>
    public List<decimal[]>? Trd { get; set; }

    /// <summary>Last traded price.</summary>
    public decimal? Ltp { get; set; }

    /// <summary>Total matched volume on this runner (GBP).</summary>
    public decimal? Tv { get; set; }
}
