/*
 * Extends the base stock position with a list of per-runner exposures and sport id and name.
 */
using System.Collections.Generic;
using GalmeLia.Stock.Account;

namespace SyvoBex.Stock.Account;

public sealed class BetDexPosition : StockPosition
{
    /// <summary>
    /// Being required, any object initializer must supply this list.
    /// </summary>
    public required IReadOnlyList<BetDexExposure> Exposures { get; init; }

    public string SportId { get; init; }

    public string SportName { get; init; }
}
