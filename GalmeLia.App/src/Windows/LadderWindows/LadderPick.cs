using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.LadderWindows;

/// <summary>
/// Which market and which runner a ladder is for. Both are read from the
/// live models, so the value changes as the picture does -- the runner's
/// <c>Status</c> included.
/// </summary>
public sealed record LadderPick(StockMarket Market,
                                StockRunner Runner);
