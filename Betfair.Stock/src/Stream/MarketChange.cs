using Betfair.Stock.Market;
using Betfair.Stock.Orders;
using Betfair.Stock.Prices;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Stream;

/// <summary>A single market's streaming change: amendments to runner prices, market status, telemetry.</summary>
public sealed class MarketChange
{
    public string? Id { get; set; }

    /// <summary>True if this is the initial image for the market.</summary>
    public bool? Img { get; set; }

    /// <summary>Total matched volume on the market (GBP).</summary>
    public decimal? Tv { get; set; }

    /// <summary>True when the server conflated multiple updates into one this tick.</summary>
    public bool? Con { get; set; }

    /// <summary>Market-level metadata (status, in-play, bet delay etc.).</summary>
    public MarketDefinition? MarketDefinition { get; set; }

    /// <summary>Per-runner ladder changes.</summary>
    public List<RunnerChange>? Rc { get; set; }
}

internal static class MarketChangeExtensions
{
    /// <summary>Projects a market change into one venue-neutral ladder update (amounts in the
    /// account's settlement currency).</summary>
    internal static StockPriceUpdate? ToUpdate(this MarketChange change, long? stockTime, long? receivedTime = null, decimal rate = 1m)
    {
        // Without a market id there is nothing to key the update on, so none is produced.
        if (change.Id == null)
            return null;
        var levels = new List<StockPriceLevel>();
        var traded = new List<StockTradedLevel>();
        foreach (var runner in change.Rc ?? new())
        {
            // All runners share flat lists, each entry tagged with a runner id built from the
            // market and runner ids.
            var runnerId = BetfairOrderMap.RunnerId(change.Id, runner.Id);
            levels.AddRungs(runnerId, StockSide.Back, runner.Atb, rate);
            levels.AddRungs(runnerId, StockSide.Lay, runner.Atl, rate);
            foreach (var rungTraded in runner.Trd ?? new())
            {
                // Pairs shorter than two are skipped; the traded size is converted like the ladder
                // sizes.
                if (rungTraded.Length >= 2)
                    traded.Add(new StockTradedLevel { RunnerId = runnerId, Price = rungTraded[0], Size = BetfairCurrency.Convert(rungTraded[1], rate) });
            }
        }
        var definition = change.MarketDefinition;
        // A missing Img counts as a delta, and a missing status leaves State null. ReceivedTime
        // falls back to the current time.
        return new StockPriceUpdate
        {
            MarketId = change.Id,
            StockTime = stockTime,
            ReceivedTime = receivedTime ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            IsSnapshot = change.Img == true,
            State = definition?.Status is { } betfairStatus ? BetfairMarketStates.Of(betfairStatus) : null,
            InPlay = definition?.InPlay,
            BetDelay = definition?.BetDelay,
            Levels = levels,
            Trades = traded
        };
    }
}
