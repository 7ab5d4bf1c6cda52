using GalmeLia.Stock.Markets;

namespace BetSx.Stock.Market;

/// <summary>
/// An SX match exchange event.
/// </summary>
public sealed class BetSxEvent : StockEvent;
