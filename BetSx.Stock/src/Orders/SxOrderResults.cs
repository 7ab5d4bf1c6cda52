using GalmeLia.Stock.Orders;

namespace BetSx.Stock.Orders;

/// <summary>
/// Order results for SX offer answers: a named error code is a rejection, and no code is
/// <see cref="StockRejectReason.NoAnswer"/>.
/// </summary>
internal static class SxOrderResults
{
    /// <summary>
    /// An offer the venue named an error code for.
    /// </summary>
    /// <param name="code">The SX offer error code.</param>
    /// <returns>The rejection with the code.</returns>
    public static StockOrderResult Refuse(string code) => new()
    {
        Reason = StockRejectReason.Rejected,
        Code = code
    };

    /// <summary>
    /// An offer whose outcome may or may not carry an error code.
    /// </summary>
    /// <param name="code">The SX offer error code, if named.</param>
    /// <returns>A rejection with the code if named, or <see cref="StockRejectReason.NoAnswer"/>.
    /// </returns>
    public static StockOrderResult Unanswered(string? code) =>
        code is null ? new() { Reason = StockRejectReason.NoAnswer } : Refuse(code);
}
