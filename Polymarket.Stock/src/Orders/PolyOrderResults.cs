using GalmeLia.Stock.Orders;

namespace Polymarket.Stock.Orders;

/// <summary>Shared order-result mapping.</summary>
internal static class PolyOrderResults
{
    /// <summary>Maps a refusal message to a stable code; with neither a known message nor a code the result is not refused.</summary>
    public static StockOrderResult Explain(string? code, string? error)
    {
        // A null error reads as empty, and lowercasing makes the phrase checks case-insensitive.
        var message = (error ?? string.Empty).ToLowerInvariant();
        // Wallet-setup phrases are checked before key phrases, so a message matching both maps to
        // WALLET_NOT_SETUP.
        if (message.Contains("maker address not allowed") || message.Contains("poly_1271 is not supported") || message.Contains("not deployed") || message.Contains("not registered") || message.Contains("signer address has to be"))
            return Refuse("WALLET_NOT_SETUP");
        if (message.Contains("does not match") || message.Contains("does not own") || message.Contains("does not control"))
            return Refuse("WRONG_KEY");
        // With a code present, the raw error text is kept as the refusal code when there is one,
        // else the code itself.
        return code is null ? new StockOrderResult { Reason = StockRejectReason.None } : Refuse(error ?? code);
    }

    /// <summary>One refused result with the stable code preserved.</summary>
    public static StockOrderResult Refuse(string code) => new()
    {
        Reason = StockRejectReason.Venue,
        Code = code,
    };
}
