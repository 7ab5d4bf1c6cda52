using GalmeLia.Stock.Positions;

namespace Polymarket.Stock.Market;

public sealed class PolymarketPositionBook : StockPositionBook
{
    /// <summary>
    /// Taker-fee rate for the category. Zero yields no fee.
    /// </summary>
    public decimal Rate { get; init; }

    /// <summary>fee = |shares| x rate x price x (1 - price), with price = 1 / odds.</summary>
    public override decimal Fee(decimal shares, decimal odds) =>
        Rate > 0 && shares != 0 && odds > 1 ? Math.Abs(shares) * Rate * (1 / odds) * (1 - 1 / odds) : 0;
}
