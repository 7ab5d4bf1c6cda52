// What the venue stand-ins beside the cloud (BetDex, BetSx, Polymarket, Betfair) saw of their markets, kept in this
// process for the cloud's tennis history (CloudTennis, /v1/tennis/history): each runner's best prices as its book
// changes, and the trades, in the terms of the program's book.
using StandIn.BetDex;
using StandIn.BetSx;
using StandIn.Betfair;
using StandIn.Polymarket;

namespace StandIn.App;

/// <summary>
/// Prices are decimal odds and sizes stakes, as the program's adapters read them. A runner's Back is its lowest
/// resting back and its Lay its highest resting lay (the sides a layer and a backer take); a trade's side is its
/// taker's. Markets are told apart by the venue's name (the program's StockType) and the program's market id.
/// </summary>
static class MarketHistory
{
    public sealed record Tick(long Ms, decimal? Back, decimal BackSize, decimal? Lay, decimal LaySize);

    public sealed record Print(long Ms, bool IsBack, decimal Price, decimal Size);

    sealed class Market
    {
        public readonly Dictionary<string, List<Tick>> Ticks = [];
        public readonly List<(string Runner, Print Print)> Trades = [];
    }

    static readonly Dictionary<string, Market> Markets = new(StringComparer.OrdinalIgnoreCase);

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    static Market Find(string stock, string marketId, bool add) =>
        Markets.TryGetValue(stock + "|" + marketId, out var m) ? m : add ? Markets[stock + "|" + marketId] = new() : new();

    /// <summary>Odds of a probability, as the program reads a Polymarket or SX price.</summary>
    public static decimal Odds(decimal probability) => Math.Round(1m / probability, 6);

    /// <summary>A market's book as it stands now: every resting order or level. Runners whose best moved get a tick.</summary>
    public static void Book(string stock, string marketId, IEnumerable<(string Runner, bool Back, decimal Price, decimal Size)> resting)
    {
        var levels = resting.Where(l => l.Size > 0m).ToList();
        lock (Markets)
        {
            var market = Find(stock, marketId, true);
            foreach (var runner in levels.Select(l => l.Runner).Union(market.Ticks.Keys).ToList())
            {
                var backs = levels.Where(l => l.Runner == runner && l.Back).ToList();
                var lays = levels.Where(l => l.Runner == runner && !l.Back).ToList();
                decimal? back = backs.Count > 0 ? backs.Min(l => l.Price) : null, lay = lays.Count > 0 ? lays.Max(l => l.Price) : null;
                var tick = new Tick(Now, back, backs.Where(l => l.Price == back).Sum(l => l.Size),
                    lay, lays.Where(l => l.Price == lay).Sum(l => l.Size));
                var ticks = market.Ticks.TryGetValue(runner, out var t) ? t : market.Ticks[runner] = [];
                if (ticks.Count == 0 || ticks[^1] with { Ms = tick.Ms } != tick)
                    ticks.Add(tick);
            }
        }
    }

    public static void Trade(string stock, string marketId, string runnerId, bool isBack, decimal price, decimal size)
    {
        lock (Markets)
            Find(stock, marketId, true).Trades.Add((runnerId, new Print(Now, isBack, price, size)));
    }

    /// <summary>
    /// The favourite (the runner with the lowest Back), its ticks and its trades. In a two-runner market the other
    /// runner's trades join as the favourite's: backing one at P is laying the other at P / (P - 1).
    /// </summary>
    public static (string? Favourite, List<Tick> Ticks, List<Print> Trades) Of(string stock, string marketId)
    {
        lock (Markets)
        {
            var market = Find(stock, marketId, false);
            var favourite = market.Ticks.Where(r => r.Value[^1].Back is not null)
                .OrderBy(r => r.Value[^1].Back).Select(r => r.Key).FirstOrDefault();
            if (favourite is null)
                return (null, [], []);
            var two = market.Ticks.Count == 2;
            var trades = market.Trades
                .Where(t => t.Runner == favourite || two && t.Print.Price > 1m)
                .Select(t => t.Runner == favourite ? t.Print
                    : t.Print with { IsBack = !t.Print.IsBack, Price = Math.Round(t.Print.Price / (t.Print.Price - 1m), 6) })
                .ToList();
            return (favourite, [.. market.Ticks[favourite]], trades);
        }
    }

    // ---- the venues' books, each read the way the program's adapter for it reads the venue ----

    /// <summary>BetDEX: resting For orders are backs, Against orders lays; runners are outcome ids. Call under the state's gate.</summary>
    public static void BetDex(BetDexState state, string marketId) =>
        Book("BetDex", marketId, state.Orders.Where(o => o.MarketId == marketId && o.Unmatched > 0m)
            .Select(o => (o.OutcomeId, o.Side == "For", o.Price, o.Unmatched)));

    /// <summary>Polymarket: bids are backs and asks lays of their token, at 1 / price for shares times price.</summary>
    public static void Polymarket(PolyExchange x, PolySeed.Market m) =>
        Book("Polymarket", m.ConditionId, m.Tokens.SelectMany(token => x.Bids[token].Concat(x.Asks[token]))
            .Select(o => (o.Token, o.Side == "BUY", Odds(o.Price), o.Remaining * o.Price)));

    /// <summary>
    /// SX Bet: a maker's order backs its outcome at 1 / p for its stake and, seen from the taker, lays the other
    /// outcome at 1 / (1 - p) for the taker's stake; runners are "hash/1" and "hash/2".
    /// </summary>
    public static void BetSx(BetSxExchange x, string hash)
    {
        hash = (string)x.Market(hash)!["marketHash"]!;
        decimal scale = SxScale(x);
        Book("BetSx", hash, x.Orders.Values
            .Where(o => o.Status == "ACTIVE" && string.Equals(o.MarketHash, hash, StringComparison.OrdinalIgnoreCase))
            .SelectMany(o =>
            {
                decimal p = o.PercentageOdds / BetSxExchange.Hundred, stake = o.RemainingSize / scale;
                return new[]
                {
                    (SxRunner(hash, o.IsBettingOutcomeOne), true, Odds(p), Math.Round(stake, 6)),
                    (SxRunner(hash, !o.IsBettingOutcomeOne), false, Odds(1m - p), Math.Round(stake * (1m - p) / p, 6)),
                };
            }));
    }

    /// <summary>An SX taker's fill: a back of its outcome at its odds for its stake.</summary>
    public static void BetSxTrade(BetSxExchange x, string hash, bool outcomeOne, decimal percentageOdds, decimal stake)
    {
        hash = (string)x.Market(hash)!["marketHash"]!;
        Trade("BetSx", hash, SxRunner(hash, outcomeOne), true, Odds(percentageOdds / BetSxExchange.Hundred),
            Math.Round(stake / SxScale(x), 6));
    }

    static string SxRunner(string hash, bool outcomeOne) => hash + (outcomeOne ? "/1" : "/2");

    static decimal SxScale(BetSxExchange x)
    {
        decimal scale = 1m;
        for (int i = (int)x.Metadata["activeAsset"]!["decimals"]!; i > 0; i--) scale *= 10m;
        return scale;
    }

    /// <summary>Betfair: what a layer can take (resting backs) are backs, what a backer can take lays; runners are "market/selection".</summary>
    public static void Betfair(BfMarket m) =>
        Book("Betfair", m.Id, m.Runners.SelectMany(r =>
            r.Lay.Select(l => (Runner(m, r), true, l.Key, l.Value.Size))
                .Concat(r.Back.Select(l => (Runner(m, r), false, l.Key, l.Value.Size)))));

    public static string Runner(BfMarket m, BfRunner r) => m.Id + "/" + r.Id;
}
