using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.LadderWindows;

/// <summary>A user-picked market + runner to open a ladder window for.</summary>
public sealed record LadderPick(StockMarket Market, StockRunner Runner);
