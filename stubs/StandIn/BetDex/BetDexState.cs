// Stands in for the state behind BetDEX (prod.api.btdx.io, sandbox.api.btdx.io and the prod.stream.btdx.io
// stream): apps and their sessions, wallets, the catalog (categories, subcategories, event groups, events,
// markets), and an order book per market where orders are matched, trades kept and exposures follow fills.
using System.Text.Json;

namespace StandIn.BetDex;

public sealed class BetDexSeed
{
    public List<AppSeed> Apps { get; set; } = [];
    public List<WalletSeed> Wallets { get; set; } = [];
    public List<NamedSeed> Categories { get; set; } = [];
    public List<NamedSeed> Subcategories { get; set; } = [];
    public List<NamedSeed> EventGroups { get; set; } = [];
    public List<EventSeed> Events { get; set; } = [];
    public List<MarketSeed> Markets { get; set; } = [];
}

public sealed record AppSeed(string AppId, string ApiKey, string WalletId, int SessionSeconds);
public sealed record WalletSeed(string Id, string CurrencyId, decimal Balance);
public sealed record NamedSeed(string Id, string Name, string? CategoryId, string? SubcategoryId);
public sealed record EventSeed(string Id, string Name, string EventGroupId, int StartsInMinutes);
public sealed record OutcomeSeed(string Id, string Title);
public sealed record LiquiditySeed(string OutcomeId, string Side, decimal Price, decimal Amount);
public sealed record MarketSeed(string Id, string EventId, string Name, List<OutcomeSeed> Outcomes, List<LiquiditySeed> Liquidity);

public sealed class Session
{
    public required string AppId { get; init; }
    public required string WalletId { get; init; }
    public required string Access { get; init; }
    public required string Refresh { get; init; }
    public DateTimeOffset AccessExpires { get; init; }
    public DateTimeOffset RefreshExpires { get; init; }
}

public sealed class OrderRec
{
    public required string Id { get; init; }
    public string? AppId { get; init; }
    public string? WalletId { get; init; }
    public required string MarketId { get; init; }
    public required string OutcomeId { get; init; }
    public required string Side { get; init; }
    public decimal Price { get; init; }
    public decimal Stake { get; init; }
    public decimal Unmatched { get; set; }
    public decimal Voided { get; set; }
    public string? Reference { get; init; }
    public bool KeepWhenInPlay { get; init; }
    public string? MatchBehavior { get; init; }
    public string Status { get; set; } = "Unmatched";
    public DateTimeOffset CreatedAt { get; init; }
    public DateTimeOffset ModifiedAt { get; set; }
    public List<TradeRec> Trades { get; } = [];
    public decimal Matched => Stake - Unmatched - Voided;
    // For risks its stake, Against its stake times the odds less one.
    public decimal Liability(decimal amount) => Side == "For" ? amount : amount * (Price - 1m);
}

public sealed record TradeRec(string Id, string? WalletId, string OrderId, string MarketId, string OutcomeId,
    string Side, decimal Price, decimal Stake, DateTimeOffset CreatedAt);

/// <summary>What one change touched, pushed to the stream once the state lock is released.</summary>
public sealed class Changes
{
    public HashSet<string> Markets { get; } = [];
    public List<OrderRec> Orders { get; } = [];
    public HashSet<string> Wallets { get; } = [];
}

public sealed class BetDexState
{
    public readonly object Gate = new();
    public BetDexSeed Seed { get; }
    public DateTimeOffset Started { get; } = DateTimeOffset.UtcNow;
    public Dictionary<string, decimal> Balances { get; } = new();
    public List<OrderRec> Orders { get; } = [];
    public List<TradeRec> Trades { get; } = [];
    // wallet -> market -> outcome -> what the wallet wins (or loses, negative) if that outcome wins
    public Dictionary<string, Dictionary<string, Dictionary<string, decimal>>> Exposures { get; } = new();
    // market -> (outcome, price) -> amount matched there
    public Dictionary<string, Dictionary<(string, decimal), decimal>> Traded { get; } = new();
    private readonly Dictionary<string, Session> _byAccess = new();
    private readonly Dictionary<string, Session> _byRefresh = new();
    private long _ids;

    public BetDexState()
    {
        var path = Path.Combine(AppContext.BaseDirectory, "BetDex", "seed.json");
        Seed = JsonSerializer.Deserialize<BetDexSeed>(File.ReadAllText(path),
            new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
        foreach (var w in Seed.Wallets) Balances[w.Id] = w.Balance;
        foreach (var m in Seed.Markets)
            foreach (var l in m.Liquidity)
                // Liquidity offered to For takers is a resting Against order, and the other way round.
                Orders.Add(new OrderRec
                {
                    Id = NextId("house"), MarketId = m.Id, OutcomeId = l.OutcomeId, Side = Opposite(l.Side),
                    Price = l.Price, Stake = l.Amount, Unmatched = l.Amount, CreatedAt = Started, ModifiedAt = Started,
                });
        foreach (var m in Seed.Markets) App.MarketHistory.BetDex(this, m.Id);
    }

    public static string Opposite(string side) => side == "For" ? "Against" : "For";
    public string NextId(string prefix) => $"{prefix}-{Interlocked.Increment(ref _ids)}";

    public MarketSeed? Market(string id) => Seed.Markets.FirstOrDefault(m => m.Id == id);
    public EventSeed? Event(string id) => Seed.Events.FirstOrDefault(e => e.Id == id);
    public NamedSeed? Group(string id) => Seed.EventGroups.FirstOrDefault(g => g.Id == id);
    public NamedSeed? Subcategory(string id) => Seed.Subcategories.FirstOrDefault(s => s.Id == id);
    public DateTimeOffset StartOf(EventSeed e) => Started.AddMinutes(e.StartsInMinutes);
    public string? CategoryOf(EventSeed e) =>
        Group(e.EventGroupId) is { SubcategoryId: { } sub } ? Subcategory(sub)?.CategoryId : null;

    // ---- sessions ---------------------------------------------------------

    public Session? Login(string? appId, string? apiKey, string? walletId)
    {
        var app = Seed.Apps.FirstOrDefault(a => a.AppId == appId && a.ApiKey == apiKey && a.WalletId == walletId);
        return app is null ? null : Issue(app);
    }

    public Session? Refresh(string? refreshToken)
    {
        lock (Gate)
        {
            if (refreshToken is null || !_byRefresh.Remove(refreshToken, out var old) || old.RefreshExpires < DateTimeOffset.UtcNow)
                return null;
            _byAccess.Remove(old.Access);
            return Issue(Seed.Apps.First(a => a.AppId == old.AppId));
        }
    }

    private Session Issue(AppSeed app)
    {
        var now = DateTimeOffset.UtcNow;
        var s = new Session
        {
            AppId = app.AppId, WalletId = app.WalletId,
            Access = Guid.NewGuid().ToString("N"), Refresh = Guid.NewGuid().ToString("N"),
            AccessExpires = now.AddSeconds(app.SessionSeconds), RefreshExpires = now.AddHours(24),
        };
        lock (Gate)
        {
            _byAccess[s.Access] = s;
            _byRefresh[s.Refresh] = s;
        }
        return s;
    }

    public Session? Authorize(string? accessToken)
    {
        lock (Gate)
            return accessToken is not null && _byAccess.TryGetValue(accessToken, out var s) && s.AccessExpires > DateTimeOffset.UtcNow
                ? s : null;
    }

    // ---- wallets ----------------------------------------------------------

    /// <summary>Balance less what open orders and matched positions can still lose. Call under Gate.</summary>
    public decimal Available(string walletId)
    {
        var reserved = Orders.Where(o => o.WalletId == walletId).Sum(o => o.Liability(o.Unmatched));
        if (Exposures.TryGetValue(walletId, out var markets))
            foreach (var (marketId, byOutcome) in markets)
            {
                var worst = Market(marketId)!.Outcomes.Min(o => byOutcome.GetValueOrDefault(o.Id));
                reserved += Math.Max(0m, -worst);
            }
        return Balances.GetValueOrDefault(walletId) - reserved;
    }

    // ---- orders -----------------------------------------------------------

    public sealed record PlaceRequest(string? WalletId, string? MarketId, string? Side, string? OutcomeId,
        decimal Price, decimal Stake, bool KeepWhenInPlay, string? MatchBehavior, string? Reference);

    /// <summary>Places an order and matches it against the book. Error is (title, detail) when refused.</summary>
    public (OrderRec? Order, (string, string)? Error) Place(Session session, PlaceRequest r, Changes changes)
    {
        if (r.WalletId != session.WalletId)
            return (null, ("Forbidden", "The order's wallet is not the session's wallet"));
        if (r.MarketId is null || Market(r.MarketId) is not { } market)
            return (null, ("MarketNotFound", $"No market {r.MarketId}"));
        if (market.Outcomes.All(o => o.Id != r.OutcomeId))
            return (null, ("OutcomeNotFound", $"No outcome {r.OutcomeId} in market {r.MarketId}"));
        if (r.Side is not ("For" or "Against"))
            return (null, ("InvalidSide", "Side must be For or Against"));
        if (r.Price < 1.01m || r.Price > 1000m || r.Stake <= 0m)
            return (null, ("InvalidOrder", "Price must be within 1.01 and 1000 and stake above zero"));

        var now = DateTimeOffset.UtcNow;
        var order = new OrderRec
        {
            Id = NextId("ord"), AppId = session.AppId, WalletId = session.WalletId, MarketId = market.Id,
            OutcomeId = r.OutcomeId!, Side = r.Side, Price = r.Price, Stake = r.Stake, Unmatched = r.Stake,
            Reference = r.Reference, KeepWhenInPlay = r.KeepWhenInPlay, MatchBehavior = r.MatchBehavior,
            CreatedAt = now, ModifiedAt = now,
        };
        lock (Gate)
        {
            if (order.Liability(order.Stake) > Available(session.WalletId))
                return (null, ("InsufficientFunds", "The wallet's available balance does not cover the order"));

            // A For taker takes resting Against orders at its price or higher, best (highest) first; an
            // Against taker takes resting For orders at its price or lower, lowest first.
            var book = Orders
                .Where(o => o.MarketId == order.MarketId && o.OutcomeId == order.OutcomeId && o.Unmatched > 0m
                            && o.Side != order.Side && o.WalletId != order.WalletId
                            && (order.Side == "For" ? o.Price >= order.Price : o.Price <= order.Price))
                .OrderBy(o => order.Side == "For" ? -o.Price : o.Price).ThenBy(o => o.CreatedAt)
                .ToList();
            foreach (var resting in book)
            {
                if (order.Unmatched <= 0m) break;
                var amount = Math.Min(order.Unmatched, resting.Unmatched);
                Fill(order, resting.Price, amount, now, changes);
                Fill(resting, resting.Price, amount, now, changes);
                var rungs = Traded.TryGetValue(market.Id, out var t) ? t : Traded[market.Id] = new();
                rungs[(order.OutcomeId, resting.Price)] = rungs.GetValueOrDefault((order.OutcomeId, resting.Price)) + amount;
                App.MarketHistory.Trade("BetDex", market.Id, order.OutcomeId, order.Side == "For", resting.Price, amount);
            }
            if (order.Unmatched > 0m && order.MatchBehavior == "CancelUnmatched")
            {
                order.Voided += order.Unmatched;
                order.Unmatched = 0m;
            }
            order.Status = StatusOf(order);
            Orders.Add(order);
            if (!changes.Orders.Contains(order)) changes.Orders.Add(order);
            changes.Markets.Add(market.Id);
            changes.Wallets.Add(session.WalletId);
            App.MarketHistory.BetDex(this, market.Id);
        }
        return (order, null);
    }

    private void Fill(OrderRec order, decimal price, decimal amount, DateTimeOffset now, Changes changes)
    {
        order.Unmatched -= amount;
        order.ModifiedAt = now;
        var trade = new TradeRec(NextId("trd"), order.WalletId, order.Id, order.MarketId, order.OutcomeId,
            order.Side, price, amount, now);
        order.Trades.Add(trade);
        if (order.WalletId is not { } wallet)
            return; // the house keeps no positions
        Trades.Add(trade);
        order.Status = StatusOf(order);
        var markets = Exposures.TryGetValue(wallet, out var m) ? m : Exposures[wallet] = new();
        var byOutcome = markets.TryGetValue(order.MarketId, out var e) ? e : markets[order.MarketId] = new();
        var win = amount * (price - 1m);
        foreach (var outcome in Market(order.MarketId)!.Outcomes)
        {
            var backed = outcome.Id == order.OutcomeId;
            var delta = order.Side == "For" ? (backed ? win : -amount) : (backed ? -win : amount);
            byOutcome[outcome.Id] = byOutcome.GetValueOrDefault(outcome.Id) + delta;
        }
        if (!changes.Orders.Contains(order)) changes.Orders.Add(order);
        changes.Wallets.Add(wallet);
    }

    private static string StatusOf(OrderRec o) => (o.Matched > 0m, o.Unmatched > 0m) switch
    {
        (true, true) => "PartiallyMatched",
        (true, false) => "Matched",
        (false, true) => "Unmatched",
        _ => "Cancelled",
    };

    public (OrderRec? Order, (string, string)? Error) Cancel(Session session, string orderId, Changes changes)
    {
        lock (Gate)
        {
            var order = Orders.FirstOrDefault(o => o.Id == orderId && o.WalletId == session.WalletId);
            if (order is null)
                return (null, ("OrderNotFound", $"No order {orderId} in this wallet"));
            if (order.Unmatched <= 0m)
                return (null, ("OrderNotCancellable", $"Order {orderId} has nothing unmatched"));
            order.Voided += order.Unmatched;
            order.Unmatched = 0m;
            order.Status = StatusOf(order);
            order.ModifiedAt = DateTimeOffset.UtcNow;
            App.MarketHistory.BetDex(this, order.MarketId);
            changes.Orders.Add(order);
            changes.Markets.Add(order.MarketId);
            changes.Wallets.Add(session.WalletId);
            return (order, null);
        }
    }

    /// <summary>The book by its resting orders' side, as on orders: (side, outcome, price) -> amount. Call under Gate.</summary>
    public Dictionary<(string Side, string Outcome, decimal Price), decimal> Liquidity(string marketId)
    {
        var levels = new Dictionary<(string, string, decimal), decimal>();
        foreach (var o in Orders.Where(o => o.MarketId == marketId && o.Unmatched > 0m))
        {
            var key = (o.Side, o.OutcomeId, o.Price);
            levels[key] = levels.GetValueOrDefault(key) + o.Unmatched;
        }
        return levels;
    }
}
