using System;
using System.Globalization;

using Betfair.Net.Api;
using Betfair.Stock.Stream;

using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Orders;

/// <summary>
/// Pure translation between Betfair wire shapes and the stock order types.
/// No I/O and no session — every method is unit-testable without the network.
/// </summary>
public static class BetfairOrderMap
{
    /// <summary>Maps a <see cref="StockSide"/> to the Betfair side wire value.</summary>
    public static string Side(StockSide side) => side == StockSide.Back ? "BACK" : "LAY";

    /// <summary>Maps a Betfair side wire value to a <see cref="StockSide"/>.</summary>
    public static StockSide Side(string side) => side == "LAY" || side == "L" ? StockSide.Lay : StockSide.Back;

    /// <summary>
    /// Maps a keep-in-play flag to the Betfair persistence wire value:
    /// <c>true</c> stays in play, <c>false</c> lapses at inPlay.
    /// </summary>
    public static string Persistence(bool keepInPlay) => keepInPlay ? "PERSIST" : "LAPSE";

    /// <summary>Builds a stock runner key from a Betfair (market, selection) pair.</summary>
    public static string RunnerId(string marketId, long selectionId) =>
        marketId + "/" + selectionId.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Splits a runner key produced by <see cref="RunnerId"/> back into its
    /// Betfair market id and selection id; returns <c>false</c> on a
    /// malformed key.
    /// </summary>
    public static bool TryParseRunner(string runnerId, out string marketId, out long selectionId)
    {
        // The out values are reset first so every false return leaves them empty and zero rather
        // than partly set.
        marketId = string.Empty;
        selectionId = 0;

        // LastIndexOf keeps any '/' inside the market id, so the selection is always the text
        // after the final slash; a null key yields -1 and fails below.
        int separator = runnerId?.LastIndexOf('/') ?? -1;
        // A leading slash (index 0) would leave an empty market id, so it is rejected along with a
        // missing separator.
        if (separator <= 0)
            return false;

        marketId = runnerId[..separator];
        return long.TryParse(
            runnerId[(separator + 1)..],
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out selectionId);
    }

    /// <summary>
    /// Derives the lifecycle status: a bet that is not yet Complete is
    /// <c>Partial</c> once it has matched value, otherwise <c>Placed</c>.
    /// A Complete bet with matched value is <c>Filled</c>; an untouched
    /// Complete bet is <c>CancelledUnmatched</c> — unless Betfair attributes
    /// the whole size to VOID removals, which map to <c>ExpiredVoided</c>.
    /// </summary>
    public static StockOrderStatus Status(bool complete, decimal size, decimal matched, decimal voided)
    {
        if (!complete)
            return matched > 0 ? StockOrderStatus.Partial : StockOrderStatus.Placed;

        // Any matched value on a Complete bet counts as Filled, even when the rest was cancelled
        // or lapsed.
        if (matched > 0)
            return StockOrderStatus.Filled;

        // Both conditions are needed: a zero-size row with zero voided would pass voided >= size
        // alone, and a partial void with the rest cancelled must stay CancelledUnmatched.
        return voided > 0 && voided >= size
            ? StockOrderStatus.ExpiredVoided
            : StockOrderStatus.CancelledUnmatched;
    }

    /// <summary>Maps a REST <c>listCurrentOrders</c> row to a stock order.</summary>
    public static StockOrderUpdate ToOrder(CurrentOrderSummary o)
    {
        // A row without price and size maps to size zero, which with no void reads as
        // CancelledUnmatched once complete.
        decimal size = o.PriceSize?.Size ?? 0;
        decimal matched = o.SizeMatched ?? 0;

        return new StockOrderUpdate
        {
            OrderId = o.BetId ?? string.Empty,
            CustomOrderId = o.CustomerOrderRef,
            MarketId = o.MarketId ?? string.Empty,
            RunnerId = RunnerId(o.MarketId ?? string.Empty, o.SelectionId),
            PlacedAt = o.PlacedDate?.ToUnixTimeMilliseconds(),
            Status = Status(o.Status == "EXECUTION_COMPLETE", size, matched, o.SizeVoided ?? 0),
            Side = Side(o.Side),
            Price = o.PriceSize?.Price ?? 0,
            Size = size,
            AveragePrice = o.AveragePriceMatched is > 0 ? o.AveragePriceMatched : null,
            Matched = matched,
            MatchedAt = o.MatchedDate?.ToUnixTimeMilliseconds(),
            SizeRemaining = o.SizeRemaining ?? 0,
        };
    }

    /// <summary>
    /// Maps an OCM order-stream entry; the market and selection are supplied
    /// by the caller from the enclosing market wrapper.
    /// </summary>
    public static StockOrderUpdate ToOrder(UnmatchedOrder o, string marketId, long selectionId)
    {
        decimal matched = o.Sm ?? 0;

        return new StockOrderUpdate
        {
            OrderId = o.Id ?? string.Empty,
            MarketId = marketId,
            RunnerId = RunnerId(marketId, selectionId),
            PlacedAt = o.Pd,
            Status = Status(o.Status == "EC", o.S, matched, o.Sv ?? 0),
            Side = Side(o.Side),
            Price = o.P,
            Size = o.S,
            AveragePrice = o.Avp is > 0 ? o.Avp : null,
            Matched = matched,
            MatchedAt = o.Md,
            SizeRemaining = o.Sr ?? 0,
        };
    }
}
