using GalmeLia.Stock.Orders;

namespace SyvoBex.Stock.Orders;

/// <summary>
/// BetDex's own <see cref="StockRejectReason" /> mappings read as a Stock
/// G's, so the vocabulary has one place. A code BetDex invents falls to
/// <see cref="StockRejectReason.Other" /> with itself as the detail.
/// </summary>
internal static class BetDexOrderResults
{
    /// <summary>
    /// An order the broker <i>declined</i>, read the way it was answered.
    /// Null means it gave no usable code and its state stays unknown.
    /// </summary>
    public static StockOrderResult? Unanswered(string? code) => code is null
        ? new StockOrderResult { Reason = StockRejectReason.Unknown }
        : new StockOrderResult { Reason = StockRejectReason.Other, Code = code };
}
