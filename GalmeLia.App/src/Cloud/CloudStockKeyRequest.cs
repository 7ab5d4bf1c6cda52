namespace GalmeLia.App.Cloud;

using GalmeLia.Stock;

// ═══════════════════════════════════════════════════════════════
//  local cloud DTOs: one stock exchange api key to the user's
//  cloud runner
// ═══════════════════════════════════════════════════════════════

/// <summary> Request that hands the user's exchange api key for
/// one stock to the cloud runner, signed for the booked wallet. </summary>
public sealed record CloudStockKeyRequest(
    string Wallet,     // the booked wallet id
    long Timestamp,    // timestamp used in the signature
    string Signature,  // signature over the request
    StockType Stock,   // the exchange the key is for
    string ApiKey );   // the user's stock exchange api key

/// <summary> The cloud's reply to a stock key request; nothing in
/// it echoes a key. </summary>
public sealed record CloudStockKeySaved(
    StockType Stock,
    bool Saved );
