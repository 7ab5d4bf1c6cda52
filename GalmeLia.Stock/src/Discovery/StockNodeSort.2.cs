using GalmeLia.Stock;

namespace GalmeLia.Stock.Discovery;

/// <summary>
/// Order in which a browse returns nodes.
/// </summary>
public enum StockNodeSort
{
    /// Largest matched volume first.
    Volume,

    /// Soonest start first.
    StartTime,
}
