using GalmeLia.Stock.Orders;

namespace SyvoBex.Stock.Orders;

/// <summary>
/// An in-flight order's identity for BetDex: the market, the runner, the
/// side and the submit time.
/// </summary>
public sealed record BetDexOrderIdentity(
    string MarketId,
    string RunnerId,
    StockSide Side,
    long PlacedAt);
