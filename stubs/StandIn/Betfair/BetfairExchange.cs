// Stands in for the Betfair Exchange's state behind api.betfair.com and stream-api.betfair.com: accounts and
// their sessions, the market tree, each runner's order book, bets kept and matched against the book, funds and
// profit that follow the fills, and the changes the stream pushes. Seeded from Betfair/seed.json.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIn.Betfair;

public sealed class BfSeed
{
    public decimal CommissionRate;
    public Dictionary<string, decimal> GbpRates = [];
    public List<BfAccount> Accounts = [];
    public List<BfEventType> EventTypes = [];
    public List<BfCompetition> Competitions = [];
    public List<BfEvent> Events = [];
    public List<BfSeedMarket> Markets = [];
    public List<JsonObject> Cleared = [];
    public List<JsonObject> Scores = [];
}

public sealed class BfAccount
{
    public string Username = "", Password = "", VendorClientId = "";
    public string Currency = "GBP", FirstName = "", LastName = "";
    public decimal Balance;
}

public sealed class BfEventType { public string Id = "", Name = ""; }

public sealed class BfCompetition
{
    public string Id = "", Name = "", Region = "", EventTypeId = "";
}

public sealed class BfEvent
{
    public string Id = "", Name = "", EventTypeId = "";
    public string? CompetitionId;
    public string CountryCode = "", Timezone = "", Venue = "";
    public int StartInMinutes;
    public DateTimeOffset OpenDate;
}

public sealed class BfSeedMarket
{
    public string Id = "", Name = "", EventId = "", MarketType = "";
    public string Status = "OPEN";
    public bool InPlay;
    public int BetDelay;
    public List<BfSeedRunner> Runners = [];
}

public sealed class BfSeedRunner
{
    public long Id;
    public string Name = "";
    public List<decimal[]> Back = [], Lay = [], Traded = [];
    public decimal? Ltp;
}

/// <summary>One price on one side of a runner's book: size nobody here owns, then resting bets in arrival order.</summary>
public sealed class BfLevel
{
    public decimal Anonymous;
    public readonly List<BfBet> Resting = [];
    public decimal Size => Anonymous + Resting.Sum(b => b.Remaining);
}

public sealed class BfRunner
{
    public long Id;
    public string Name = "";
    public int Sort;
    public decimal? Ltp;
    public decimal Matched;
    // Back holds what a backer can take (best = highest), Lay what a layer can take (best = lowest).
    public readonly SortedDictionary<decimal, BfLevel> Back = [], Lay = [];
    public readonly SortedDictionary<decimal, decimal> Traded = [];
}

public sealed class BfMarket
{
    public string Id = "", Name = "", EventId = "", MarketType = "", Status = "OPEN";
    public bool InPlay;
    public int BetDelay;
    public DateTimeOffset Start;
    public DateTimeOffset? LastMatch;
    public long Version = 1;
    public List<BfRunner> Runners = [];
    public decimal TotalMatched => Runners.Sum(r => r.Matched);
}

public sealed class BfBet
{
    public string Id = "", User = "", MarketId = "", Side = "BACK", Persistence = "LAPSE";
    public string? Ref;
    public long SelectionId;
    public decimal Price, Size, Matched, MatchedValue, Cancelled, Lapsed, Voided;
    public DateTimeOffset Placed;
    public DateTimeOffset? MatchedAt;
    public decimal Remaining => Size - Matched - Cancelled - Lapsed - Voided;
    public string Status => Remaining > 0 ? "EXECUTABLE" : "EXECUTION_COMPLETE";
    public decimal? Average => Matched > 0 ? Math.Round(MatchedValue / Matched, 2) : null;
}

/// <summary>What one call changed: the bets to push on the order stream and the book levels on the market stream.</summary>
public sealed class BfChanges
{
    public readonly HashSet<BfBet> Bets = [];
    public readonly Dictionary<long, (HashSet<decimal> Back, HashSet<decimal> Lay, HashSet<decimal> Traded)> Levels = [];

    public (HashSet<decimal> Back, HashSet<decimal> Lay, HashSet<decimal> Traded) Of(long runner)
        => Levels.TryGetValue(runner, out var l) ? l : Levels[runner] = ([], [], []);
}

public sealed class BetfairExchange
{
    public readonly object Sync = new();
    public readonly BfSeed Seed;
    public readonly Dictionary<string, BfAccount> Accounts;
    public readonly Dictionary<string, string> Sessions = [];
    public readonly Dictionary<string, BfEvent> Events;
    public readonly Dictionary<string, BfMarket> Markets = [];
    public readonly Dictionary<string, BfBet> Bets = [];
    long _betIds = 310000000000;

    /// <summary>A market's change, as the "mc" entry of a market change message (JSON text).</summary>
    public event Action<string, string>? MarketChanged;
    /// <summary>A user's order change, as the "oc" entry of an order change message (JSON text).</summary>
    public event Action<string, string>? OrderChanged;

    public BetfairExchange()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Betfair", "seed.json");
        Seed = JsonSerializer.Deserialize<BfSeed>(File.ReadAllText(path), new JsonSerializerOptions(JsonSerializerDefaults.Web) { IncludeFields = true })!;
        DateTimeOffset now = DateTimeOffset.UtcNow;
        DateTimeOffset minute = new(now.Ticks - now.Ticks % TimeSpan.TicksPerMinute, TimeSpan.Zero);
        Accounts = Seed.Accounts.ToDictionary(a => a.Username, StringComparer.OrdinalIgnoreCase);
        foreach (BfEvent e in Seed.Events) e.OpenDate = minute.AddMinutes(e.StartInMinutes);
        Events = Seed.Events.ToDictionary(e => e.Id);
        foreach (BfSeedMarket s in Seed.Markets)
        {
            BfMarket m = new()
            {
                Id = s.Id, Name = s.Name, EventId = s.EventId, MarketType = s.MarketType, Status = s.Status,
                InPlay = s.InPlay, BetDelay = s.BetDelay, Start = Events[s.EventId].OpenDate,
            };
            foreach (BfSeedRunner r in s.Runners)
            {
                BfRunner runner = new() { Id = r.Id, Name = r.Name, Sort = m.Runners.Count + 1, Ltp = r.Ltp };
                foreach (decimal[] l in r.Back) runner.Back[l[0]] = new BfLevel { Anonymous = l[1] };
                foreach (decimal[] l in r.Lay) runner.Lay[l[0]] = new BfLevel { Anonymous = l[1] };
                foreach (decimal[] l in r.Traded) runner.Traded[l[0]] = l[1];
                runner.Matched = runner.Traded.Values.Sum();
                m.Runners.Add(runner);
            }
            Markets[m.Id] = m;
            App.MarketHistory.Betfair(m);
        }
    }

    public string? UserOf(string? token)
    {
        lock (Sync) return token is not null && Sessions.TryGetValue(token, out string? user) ? user : null;
    }

    // ---- the tick ladder: 1.01 to 1000 in Betfair's bands ----

    static readonly (decimal Upper, decimal Step)[] Bands =
        [(2m, 0.01m), (3m, 0.02m), (4m, 0.05m), (6m, 0.1m), (10m, 0.2m), (20m, 0.5m), (30m, 1m), (50m, 2m), (100m, 5m), (1000m, 10m)];

    public static bool IsTick(decimal price)
    {
        if (price < 1.01m || price > 1000m) return false;
        decimal lower = 1m;
        foreach ((decimal upper, decimal step) in Bands)
        {
            if (price <= upper) return (price - lower) % step == 0;
            lower = upper;
        }
        return false;
    }

    // ---- funds: worst case over the winners of each market, plus what unmatched bets could lose ----

    static decimal IfWin(IEnumerable<BfBet> bets, long winner) => bets.Sum(b =>
    {
        decimal profit = b.MatchedValue - b.Matched;
        bool won = b.SelectionId == winner;
        return b.Side == "BACK" ? (won ? profit : -b.Matched) : (won ? -profit : b.Matched);
    });

    static decimal Liability(BfBet b, decimal size) => b.Side == "BACK" ? size : size * (b.Price - 1);

    public decimal Exposure(string user) => Markets.Values.Sum(m =>
    {
        List<BfBet> bets = Bets.Values.Where(b => b.User == user && b.MarketId == m.Id).ToList();
        if (bets.Count == 0) return 0m;
        decimal worst = Math.Min(0m, m.Runners.Min(r => IfWin(bets, r.Id)));
        return worst - bets.Sum(b => Liability(b, b.Remaining));
    });

    public decimal Available(string user) => Accounts[user].Balance + Exposure(user);

    public JsonArray ProfitAndLoss(string user, IEnumerable<string> marketIds, bool net)
    {
        JsonArray result = [];
        foreach (string id in marketIds)
        {
            if (!Markets.TryGetValue(id, out BfMarket? m)) continue;
            List<BfBet> bets = Bets.Values.Where(b => b.User == user && b.MarketId == id && b.Matched > 0).ToList();
            if (bets.Count == 0) continue;
            JsonArray runners = [];
            foreach (BfRunner r in m.Runners)
            {
                decimal win = IfWin(bets, r.Id);
                if (net && win > 0) win = Math.Round(win * (1 - Seed.CommissionRate), 2);
                runners.Add(new JsonObject { ["selectionId"] = r.Id, ["ifWin"] = win });
            }
            result.Add(new JsonObject { ["marketId"] = id, ["commissionApplied"] = Seed.CommissionRate * 100, ["profitAndLosses"] = runners });
        }
        return result;
    }

    // ---- placing, matching and cancelling ----

    /// <summary>Places every instruction or none: the report, and what changed for the streams.</summary>
    public JsonObject Place(string user, string marketId, JsonArray instructions, string? customerRef)
    {
        BfChanges changes = new();
        JsonObject report;
        lock (Sync)
        {
            report = PlaceLocked(user, marketId, instructions, customerRef, changes);
        }
        Publish(marketId, changes);
        return report;
    }

    JsonObject PlaceLocked(string user, string marketId, JsonArray instructions, string? customerRef, BfChanges changes)
    {
        JsonObject Report(string status, string? error, JsonArray reports) => new()
        {
            ["customerRef"] = customerRef, ["status"] = status, ["errorCode"] = error,
            ["marketId"] = marketId, ["instructionReports"] = reports,
        };
        if (!Markets.TryGetValue(marketId, out BfMarket? market))
            return Report("FAILURE", "INVALID_MARKET_ID", []);
        if (instructions.Count == 0)
            return Report("FAILURE", "INVALID_ORDER", []);

        // Every instruction is checked first; one failure places nothing.
        decimal free = Available(user);
        List<(BfBet Bet, BfRunner Runner, JsonNode Instruction)> bets = [];
        List<string?> errors = [];
        foreach (JsonNode? node in instructions)
        {
            JsonNode i = node!;
            JsonNode? limit = i["limitOrder"];
            long selection = i["selectionId"]?.GetValue<long>() ?? 0;
            BfBet bet = new()
            {
                User = user, MarketId = marketId, SelectionId = selection, Ref = Str(i["customerOrderRef"]),
                Side = Str(i["side"]) ?? "", Price = Num(limit?["price"]), Size = Num(limit?["size"]),
                Persistence = Str(limit?["persistenceType"]) ?? "",
            };
            BfRunner? runner = market.Runners.FirstOrDefault(r => r.Id == selection);
            string? error =
                market.Status != "OPEN" ? "MARKET_NOT_OPEN_FOR_BETTING"
                : runner is null ? "INVALID_RUNNER"
                : (Str(i["orderType"]) ?? "LIMIT") != "LIMIT" || limit is null ? "INVALID_BID_TYPE"
                : bet.Side is not ("BACK" or "LAY") ? "INVALID_BACK_LAY_COMBINATION"
                : !IsTick(bet.Price) ? "INVALID_ODDS"
                : bet.Size < 1m || bet.Size != Math.Round(bet.Size, 2) ? "INVALID_BET_SIZE"
                : bet.Persistence is not ("LAPSE" or "PERSIST" or "MARKET_ON_CLOSE") ? "INVALID_PERSISTENCE_TYPE"
                : (free -= Liability(bet, bet.Size)) < 0 ? "INSUFFICIENT_FUNDS"
                : null;
            errors.Add(error);
            bets.Add((bet, runner!, i));
        }
        if (errors.FirstOrDefault(e => e is not null) is { } failed)
        {
            JsonArray failures = [];
            for (int n = 0; n < bets.Count; n++)
                failures.Add(new JsonObject
                {
                    ["status"] = "FAILURE", ["errorCode"] = errors[n] ?? "ERROR_IN_ORDER",
                    ["instruction"] = bets[n].Instruction.DeepClone(),
                });
            string top = failed is "INSUFFICIENT_FUNDS" or "MARKET_NOT_OPEN_FOR_BETTING" ? failed : "BET_ACTION_ERROR";
            return Report("FAILURE", top, failures);
        }

        JsonArray reports = [];
        foreach ((BfBet bet, BfRunner runner, JsonNode instruction) in bets)
        {
            bet.Id = (++_betIds).ToString(CultureInfo.InvariantCulture);
            bet.Placed = DateTimeOffset.UtcNow;
            Bets[bet.Id] = bet;
            // Bets match as soon as they are placed here, even on an in-play market with a
            // BetDelay, whereas the exchange holds in-play bets for the market's bet delay before
            // they can match.
            Match(market, runner, bet, changes);
            reports.Add(new JsonObject
            {
                ["status"] = "SUCCESS", ["instruction"] = instruction.DeepClone(), ["betId"] = bet.Id,
                ["placedDate"] = bet.Placed, ["averagePriceMatched"] = bet.Average ?? 0m,
                ["sizeMatched"] = bet.Matched, ["orderStatus"] = bet.Status,
            });
        }
        return Report("SUCCESS", null, reports);
    }

    /// <summary>
    /// A back takes what backers can take at its price or better (highest first), a lay what layers can take
    /// (lowest first); what is left rests on the other side of the book at the bet's price.
    /// </summary>
    void Match(BfMarket market, BfRunner runner, BfBet bet, BfChanges changes)
    {
        bool back = bet.Side == "BACK";
        SortedDictionary<decimal, BfLevel> take = back ? runner.Back : runner.Lay;
        IEnumerable<decimal> prices = back
            ? take.Keys.Where(p => p >= bet.Price).OrderByDescending(p => p)
            : take.Keys.Where(p => p <= bet.Price);
        changes.Bets.Add(bet);
        foreach (decimal price in prices.ToList())
        {
            if (bet.Remaining <= 0) break;
            BfLevel level = take[price];
            decimal size = Math.Min(level.Anonymous, bet.Remaining);
            if (size > 0)
            {
                level.Anonymous -= size;
                Fill(market, runner, bet, null, price, size, changes);
            }
            foreach (BfBet other in level.Resting.ToList())
            {
                if (bet.Remaining <= 0) break;
                size = Math.Min(other.Remaining, bet.Remaining);
                Fill(market, runner, bet, other, price, size, changes);
                if (other.Remaining <= 0) level.Resting.Remove(other);
            }
            if (level.Size <= 0) take.Remove(price);
            (back ? changes.Of(runner.Id).Back : changes.Of(runner.Id).Lay).Add(price);
        }
        if (bet.Remaining > 0)
        {
            SortedDictionary<decimal, BfLevel> rest = back ? runner.Lay : runner.Back;
            if (!rest.TryGetValue(bet.Price, out BfLevel? level)) rest[bet.Price] = level = new BfLevel();
            level.Resting.Add(bet);
            (back ? changes.Of(runner.Id).Lay : changes.Of(runner.Id).Back).Add(bet.Price);
        }
        market.Version++;
        App.MarketHistory.Betfair(market);
    }

    static void Fill(BfMarket market, BfRunner runner, BfBet bet, BfBet? other, decimal price, decimal size, BfChanges changes)
    {
        DateTimeOffset now = DateTimeOffset.UtcNow;
        foreach (BfBet b in other is null ? [bet] : new[] { bet, other })
        {
            b.Matched += size;
            b.MatchedValue += size * price;
            b.MatchedAt = now;
            changes.Bets.Add(b);
        }
        runner.Traded[price] = runner.Traded.GetValueOrDefault(price) + size;
        runner.Matched += size;
        runner.Ltp = price;
        market.LastMatch = now;
        changes.Of(runner.Id).Traded.Add(price);
        App.MarketHistory.Trade("Betfair", market.Id, App.MarketHistory.Runner(market, runner), bet.Side == "BACK", price, size);
    }

    public JsonObject Cancel(string user, string marketId, JsonArray? instructions)
    {
        BfChanges changes = new();
        JsonObject report;
        lock (Sync)
        {
            JsonArray reports = [];
            // No instructions cancels every unmatched bet of the user on the market.
            IEnumerable<(string BetId, decimal? Reduction, JsonNode Instruction)> asked = instructions is { Count: > 0 }
                ? instructions.Select(i => (Str(i!["betId"]) ?? "", i!["sizeReduction"] is { } r ? Num(r) : (decimal?)null, i.DeepClone()))
                : Bets.Values.Where(b => b.User == user && b.MarketId == marketId && b.Remaining > 0)
                    .Select(b => (b.Id, (decimal?)null, (JsonNode)new JsonObject { ["betId"] = b.Id })).ToList();
            bool failed = false;
            foreach ((string betId, decimal? reduction, JsonNode instruction) in asked)
            {
                JsonObject one = new() { ["instruction"] = instruction };
                if (!Bets.TryGetValue(betId, out BfBet? bet) || bet.User != user || bet.MarketId != marketId)
                {
                    (one["status"], one["errorCode"], failed) = ("FAILURE", "INVALID_BET_ID", true);
                }
                else if (bet.Remaining <= 0)
                {
                    (one["status"], one["errorCode"], failed) = ("FAILURE", "BET_TAKEN_OR_LAPSED", true);
                }
                else
                {
                    decimal size = Math.Min(reduction ?? bet.Remaining, bet.Remaining);
                    BfMarket market = Markets[marketId];
                    BfRunner runner = market.Runners.First(r => r.Id == bet.SelectionId);
                    SortedDictionary<decimal, BfLevel> side = bet.Side == "BACK" ? runner.Lay : runner.Back;
                    bet.Cancelled += size;
                    if (side.TryGetValue(bet.Price, out BfLevel? level))
                    {
                        if (bet.Remaining <= 0) level.Resting.Remove(bet);
                        if (level.Size <= 0) side.Remove(bet.Price);
                    }
                    (bet.Side == "BACK" ? changes.Of(runner.Id).Lay : changes.Of(runner.Id).Back).Add(bet.Price);
                    changes.Bets.Add(bet);
                    market.Version++;
                    App.MarketHistory.Betfair(market);
                    one["status"] = "SUCCESS";
                    one["sizeCancelled"] = size;
                    one["cancelledDate"] = DateTimeOffset.UtcNow;
                }
                reports.Add(one);
            }
            report = new JsonObject
            {
                ["status"] = failed ? "FAILURE" : "SUCCESS", ["errorCode"] = failed ? "BET_ACTION_ERROR" : null,
                ["marketId"] = marketId, ["instructionReports"] = reports,
            };
        }
        Publish(marketId, changes);
        return report;
    }

    // ---- shapes the REST answers and the stream share ----

    public static JsonArray Ladder(IEnumerable<KeyValuePair<decimal, BfLevel>> levels, int take = int.MaxValue)
        => new(levels.Take(take).Select(l => (JsonNode)new JsonObject { ["price"] = l.Key, ["size"] = l.Value.Size }).ToArray());

    public static JsonObject CurrentOrder(BfBet b) => new()
    {
        ["betId"] = b.Id, ["marketId"] = b.MarketId, ["selectionId"] = b.SelectionId, ["handicap"] = 0,
        ["priceSize"] = new JsonObject { ["price"] = b.Price, ["size"] = b.Size }, ["bspLiability"] = 0,
        ["side"] = b.Side, ["status"] = b.Status, ["persistenceType"] = b.Persistence, ["orderType"] = "LIMIT",
        ["placedDate"] = b.Placed, ["matchedDate"] = b.MatchedAt, ["averagePriceMatched"] = b.Average ?? 0m,
        ["sizeMatched"] = b.Matched, ["sizeRemaining"] = b.Remaining, ["sizeLapsed"] = b.Lapsed,
        ["sizeCancelled"] = b.Cancelled, ["sizeVoided"] = b.Voided, ["customerOrderRef"] = b.Ref,
    };

    static JsonArray Pairs(IEnumerable<(decimal Price, decimal Size)> pairs)
        => new(pairs.Select(p => (JsonNode)new JsonArray(p.Price, p.Size)).ToArray());

    /// <summary>The full image of a market for a new subscription.</summary>
    public string MarketImage(BfMarket m)
    {
        lock (Sync)
        {
            BfEvent e = Events[m.EventId];
            // Every runner goes out as ACTIVE with no handicap here, whereas the exchange sends
            // each runner's own status, such as a removed runner.
            return new JsonObject
            {
                ["id"] = m.Id, ["img"] = true, ["tv"] = m.TotalMatched,
                ["marketDefinition"] = new JsonObject
                {
                    ["status"] = m.Status, ["inPlay"] = m.InPlay, ["betDelay"] = m.BetDelay, ["marketType"] = m.MarketType,
                    ["eventId"] = m.EventId, ["eventTypeId"] = e.EventTypeId, ["marketTime"] = m.Start,
                    ["runners"] = new JsonArray(m.Runners.Select(r => (JsonNode)new JsonObject
                        { ["id"] = r.Id, ["status"] = "ACTIVE", ["sortPriority"] = r.Sort }).ToArray()),
                },
                ["rc"] = new JsonArray(m.Runners.Select(r => (JsonNode)new JsonObject
                {
                    ["id"] = r.Id,
                    ["atb"] = Pairs(r.Back.Reverse().Select(l => (l.Key, l.Value.Size))),
                    ["atl"] = Pairs(r.Lay.Select(l => (l.Key, l.Value.Size))),
                    ["trd"] = Pairs(r.Traded.Select(t => (t.Key, t.Value))),
                    ["ltp"] = r.Ltp, ["tv"] = r.Matched,
                }).ToArray()),
            }.ToJsonString();
        }
    }

    /// <summary>One bet as the order stream sends it.</summary>
    static JsonObject StreamOrder(BfBet b) => new()
    {
        ["id"] = b.Id, ["p"] = b.Price, ["s"] = b.Size, ["side"] = b.Side == "BACK" ? "B" : "L",
        ["status"] = b.Remaining > 0 ? "E" : "EC", ["pt"] = b.Persistence switch { "PERSIST" => "P", "MARKET_ON_CLOSE" => "MOC", _ => "L" },
        ["ot"] = "L", ["pd"] = b.Placed.ToUnixTimeMilliseconds(), ["md"] = b.MatchedAt?.ToUnixTimeMilliseconds(),
        ["avp"] = b.Average, ["sm"] = b.Matched, ["sr"] = b.Remaining, ["sl"] = b.Lapsed, ["sc"] = b.Cancelled,
        ["sv"] = b.Voided, ["rfo"] = b.Ref,
    };

    static string OrderChange(string marketId, IEnumerable<BfBet> bets, bool full) => new JsonObject
    {
        ["id"] = marketId, ["fullImage"] = full ? true : null,
        ["orc"] = new JsonArray(bets.GroupBy(b => b.SelectionId).Select(g => (JsonNode)new JsonObject
        {
            ["id"] = g.Key, ["fullImage"] = full ? true : null,
            ["uo"] = new JsonArray(g.Select(b => (JsonNode)StreamOrder(b)).ToArray()),
        }).ToArray()),
    }.ToJsonString();

    /// <summary>The user's orders, one "oc" entry per market, for a new order subscription.</summary>
    public List<string> OrderImage(string user)
    {
        lock (Sync)
            return Bets.Values.Where(b => b.User == user).GroupBy(b => b.MarketId)
                .Select(g => OrderChange(g.Key, g, true)).ToList();
    }

    void Publish(string marketId, BfChanges changes)
    {
        string? market = null;
        List<(string User, string Change)> orders = [];
        lock (Sync)
        {
            if (Markets.TryGetValue(marketId, out BfMarket? m) && changes.Levels.Count > 0)
            {
                market = new JsonObject
                {
                    ["id"] = m.Id, ["tv"] = m.TotalMatched,
                    ["rc"] = new JsonArray(changes.Levels.Select(c =>
                    {
                        BfRunner r = m.Runners.First(x => x.Id == c.Key);
                        return (JsonNode)new JsonObject
                        {
                            ["id"] = r.Id,
                            // A size of 0 takes the price off the ladder.
                            ["atb"] = c.Value.Back.Count == 0 ? null : Pairs(c.Value.Back.Select(p => (p, r.Back.GetValueOrDefault(p)?.Size ?? 0m))),
                            ["atl"] = c.Value.Lay.Count == 0 ? null : Pairs(c.Value.Lay.Select(p => (p, r.Lay.GetValueOrDefault(p)?.Size ?? 0m))),
                            ["trd"] = c.Value.Traded.Count == 0 ? null : Pairs(c.Value.Traded.Select(p => (p, r.Traded[p]))),
                            ["ltp"] = c.Value.Traded.Count == 0 ? null : r.Ltp,
                            ["tv"] = r.Matched,
                        };
                    }).ToArray()),
                }.ToJsonString();
            }
            foreach (IGrouping<string, BfBet> g in changes.Bets.GroupBy(b => b.User))
                orders.Add((g.Key, OrderChange(marketId, g, false)));
        }
        if (market is not null) MarketChanged?.Invoke(marketId, market);
        foreach ((string user, string change) in orders) OrderChanged?.Invoke(user, change);
    }

    public static string? Str(JsonNode? node) => node is JsonValue v && v.TryGetValue(out string? s) ? s : null;

    public static decimal Num(JsonNode? node)
    {
        if (node is not JsonValue v) return 0m;
        if (v.TryGetValue(out decimal d)) return d;
        return v.TryGetValue(out string? s) && decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0m;
    }
}
