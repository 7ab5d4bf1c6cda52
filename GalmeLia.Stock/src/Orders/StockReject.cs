namespace GalmeLia.Stock.Orders;

/// Closed vocabularies for rejection reasons.
///
/// UNKNOWN is what a stock falls back to on a reason it has not been taught.
public static class StockReject
{
    /// <summary>
    /// Fallback reason when a stock meets a rejection it cannot map.
    /// </summary>
    public const string Unknown = "UNKNOWN";
}
