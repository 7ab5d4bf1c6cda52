using SyvoBex.Net.Api.Enums;
using GalmeLia.Stock.Orders;

namespace SyvoBex.Stock.Orders;

/// <summary>
/// BetDex's sides in each representation, here with the Stock G's so neither
/// that enum nor the string frame's meaning is hard-coded twice: Back/Lay
/// over, Against is Lay, everything else — Unspecified included — is Back.
/// </summary>
internal static class BetDexSides
{
    /// <summary>
    /// Anything but Back becomes Lay here, while the reverse direction turns a null or unknown side
    /// into Back.
    /// </summary>
    public static Side ToApiSide(this StockSide side) => side == StockSide.Back ? Side.For : Side.Against;

    public static StockSide ToStockSide(this Side? side) =>
        side == Side.Against ? StockSide.Lay : StockSide.Back;

    /// <summary>The side a stream frame carries: Back or Against.</summary>
    public static StockSide FromStream(string side) =>
        string.Equals(side, "Against", StringComparison.OrdinalIgnoreCase) ? StockSide.Lay : StockSide.Back;
}
