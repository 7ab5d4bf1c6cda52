// Stands in for Betfair's identity service (identitysso.betfair.<tld>/api/ login, keepAlive, logout) and the
// Exchange's betting and account REST services (api.betfair.com/exchange/betting|account/rest/v1.0/<operation>/),
// with Betfair's error envelope. The account service answers that the application has no subscription.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace StandIn.Betfair;

public sealed class BetfairRest(BetfairExchange x)
{
    public static readonly string[] IdentityHosts =
    [
        "identitysso.betfair.com", "identitysso.betfair.com.au", "identitysso.betfair.it",
        "identitysso.betfair.es", "identitysso.betfair.ro", "identitysso.betfair.se",
    ];

    /// <summary>Betfair's answer when a vendor's application has never been subscribed to.</summary>
    const string NoSubscription = "DSC-0037";

    public void Map(WebApplication app)
    {
        RouteGroupBuilder identity = app.MapGroup("/api").RequireHost(IdentityHosts);
        identity.MapPost("/login", Login);
        identity.MapPost("/keepAlive", (HttpContext c) => Identity(c, logout: false));
        identity.MapPost("/logout", (HttpContext c) => Identity(c, logout: true));

        RouteGroupBuilder api = app.MapGroup("/exchange").RequireHost("api.betfair.com");
        api.MapPost("/betting/rest/v1.0/{operation}", Betting);
        api.MapPost("/account/rest/v1.0/{operation}", Account);
    }

    static IResult IdentityAnswer(string token, string product, string? error)
        => Results.Json(new { token, product, status = error is null ? "SUCCESS" : "FAIL", error = error ?? "" });

    // Takes the request, not the context, so the endpoint's answer is written (a context-only method is a bare RequestDelegate).
    async Task<IResult> Login(HttpRequest request)
    {
        string appKey = request.Headers["X-Application"].ToString();
        if (!request.HasFormContentType) return IdentityAnswer("", appKey, "INPUT_VALIDATION_ERROR");
        IFormCollection form = await request.ReadFormAsync();
        string user = form["username"].ToString(), password = form["password"].ToString();
        if (appKey.Length == 0) return IdentityAnswer("", appKey, "INVALID_APP_KEY");
        lock (x.Sync)
        {
            if (!x.Accounts.TryGetValue(user, out BfAccount? account) || account.Password != password)
                return IdentityAnswer("", appKey, "INVALID_USERNAME_OR_PASSWORD");
            string token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24));
            x.Sessions[token] = account.Username;
            return IdentityAnswer(token, appKey, null);
        }
    }

    IResult Identity(HttpContext c, bool logout)
    {
        string token = c.Request.Headers["X-Authentication"].ToString();
        string appKey = c.Request.Headers["X-Application"].ToString();
        lock (x.Sync)
        {
            if (!x.Sessions.ContainsKey(token)) return IdentityAnswer("", appKey, "NO_SESSION");
            if (logout) x.Sessions.Remove(token);
            return IdentityAnswer(token, appKey, null);
        }
    }

    /// <summary>Betfair's error envelope: HTTP 400 with the exception under detail, or a bare faultstring.</summary>
    static IResult Fault(string exception, string code, string details = "")
        => Results.Json(new JsonObject
        {
            ["faultcode"] = "Client", ["faultstring"] = exception.Length == 0 ? code : "ANGX-0001",
            ["detail"] = exception.Length == 0 ? new JsonObject() : new JsonObject
            {
                [exception] = new JsonObject
                {
                    ["requestUUID"] = Guid.NewGuid().ToString(), ["errorCode"] = code, ["errorDetails"] = details,
                },
                ["exceptionname"] = exception,
            },
        }, statusCode: 400);

    static async Task<JsonObject> BodyAsync(HttpContext c)
    {
        try { return await JsonNode.ParseAsync(c.Request.Body) as JsonObject ?? []; }
        catch (System.Text.Json.JsonException) { return []; }
    }

    static List<string>? Strings(JsonNode? node) => (node as JsonArray)?.Select(n => BetfairExchange.Str(n) ?? "").ToList();

    async Task<IResult> Betting(HttpContext c, string operation)
    {
        const string Ex = "APINGException";
        if (c.Request.Headers["X-Application"].ToString().Length == 0) return Fault(Ex, "INVALID_APP_KEY");
        if (x.UserOf(c.Request.Headers["X-Authentication"].ToString()) is not { } user)
            return Fault(Ex, "INVALID_SESSION_INFORMATION");
        JsonObject body = await BodyAsync(c);
        JsonObject? filter = body["filter"] as JsonObject;
        switch (operation)
        {
            case "listEventTypes":
            case "listCompetitions":
            case "listCountries":
            case "listEvents":
                if (filter is null) return Fault(Ex, "INVALID_INPUT_DATA", "filter is required");
                return Results.Json(Navigate(operation, filter));
            case "listMarketCatalogue":
            {
                int max = (int)BetfairExchange.Num(body["maxResults"]);
                if (filter is null || max is < 1 or > 1000) return Fault(Ex, "INVALID_INPUT_DATA", "filter and maxResults 1..1000");
                return Results.Json(Catalogue(filter, Strings(body["marketProjection"]) ?? [], BetfairExchange.Str(body["sort"]), max));
            }
            case "listMarketBook":
                return Results.Json(Books(user, Strings(body["marketIds"]) ?? [],
                    Strings(body["priceProjection"]?["priceData"]), BetfairExchange.Str(body["orderProjection"])));
            case "placeOrders":
                return Results.Json(x.Place(user, BetfairExchange.Str(body["marketId"]) ?? "",
                    body["instructions"] as JsonArray ?? [], BetfairExchange.Str(body["customerRef"])));
            case "cancelOrders":
                return Results.Json(x.Cancel(user, BetfairExchange.Str(body["marketId"]) ?? "", body["instructions"] as JsonArray));
            case "listCurrentOrders":
                return Results.Json(CurrentOrders(user, body));
            case "listClearedOrders":
                return Results.Json(ClearedOrders(user, body));
            case "listMarketProfitAndLoss":
                lock (x.Sync)
                    return Results.Json(x.ProfitAndLoss(user, Strings(body["marketIds"]) ?? [],
                        body["netOfCommission"]?.GetValue<bool>() ?? false));
            default:
                return Results.NotFound();
        }
    }

    async Task<IResult> Account(HttpContext c, string operation)
    {
        const string Ex = "AccountAPINGException";
        if (x.UserOf(c.Request.Headers["X-Authentication"].ToString()) is not { } user)
            return Fault(Ex, "NO_SESSION");
        JsonObject body = await BodyAsync(c);
        lock (x.Sync)
        {
            BfAccount account = x.Accounts[user];
            switch (operation)
            {
                case "getAccountFunds":
                    // Only availableToBetBalance and exposure come from the account's bets;
                    // retained commission, exposure limit, discount rate, points balance and
                    // wallet are fixed values here, whereas the exchange reports the account's
                    // own.
                    return Results.Json(new
                    {
                        availableToBetBalance = x.Available(user), exposure = x.Exposure(user), retainedCommission = 0m,
                        exposureLimit = -10000m, discountRate = 0m, pointsBalance = 0, wallet = "UK",
                    });
                case "getAccountDetails":
                    // Only currency and names come from the seeded account; locale, region,
                    // timezone, country, discount rate and points balance are fixed here, whereas
                    // the exchange reports each account's own settings.
                    return Results.Json(new
                    {
                        currencyCode = account.Currency, firstName = account.FirstName, lastName = account.LastName,
                        localeCode = "en", region = "GBR", timezone = "GMT", discountRate = 0m, pointsBalance = 0, countryCode = "GB",
                    });
                case "listCurrencyRates":
                    if (BetfairExchange.Str(body["fromCurrency"]) is not "GBP")
                        return Fault(Ex, "INVALID_INPUT_DATA", "only GBP rates are offered");
                    return Results.Json(x.Seed.GbpRates.Select(r => new { currencyCode = r.Key, rate = r.Value }));
                case "getVendorClientId":
                    return Results.Json(account.VendorClientId);
                case "getApplicationSubscriptionHistory":
                    if (BetfairExchange.Str(body["vendorClientId"]) != account.VendorClientId)
                        return Fault(Ex, "INVALID_VENDOR_CLIENT_ID");
                    // No subscription has ever been taken out for this application.
                    return Fault("", NoSubscription);
                case "activateApplicationSubscription":
                    // The licence server never issues a token, so no token is one this account was given.
                    return Fault(Ex, "INVALID_SUBSCRIPTION_TOKEN");
                default:
                    return Results.NotFound();
            }
        }
    }

    // ---- the market tree ----

    bool Matches(BfMarket m, JsonObject f)
    {
        BfEvent e = x.Events[m.EventId];
        bool In(string key, string value) => Strings(f[key]) is not { } list || list.Contains(value);
        string? text = BetfairExchange.Str(f["textQuery"]);
        DateTimeOffset? from = f["marketStartTime"]?["from"] is { } fr ? fr.GetValue<DateTimeOffset>() : null;
        DateTimeOffset? to = f["marketStartTime"]?["to"] is { } t ? t.GetValue<DateTimeOffset>() : null;
        bool? inPlay = f["inPlayOnly"]?.GetValue<bool>();
        // Every market is taken to be an ODDS market here, so a marketBettingTypes filter naming
        // only other types, such as ASIAN_HANDICAP_DOUBLE_LINE, always gives nothing.
        return m.Status != "CLOSED"
            && In("eventTypeIds", e.EventTypeId) && In("competitionIds", e.CompetitionId ?? "")
            && In("eventIds", e.Id) && In("marketIds", m.Id) && In("marketCountries", e.CountryCode)
            && In("marketTypeCodes", m.MarketType) && In("marketBettingTypes", "ODDS")
            && (inPlay is null || inPlay == m.InPlay)
            && (from is null || m.Start >= from) && (to is null || m.Start <= to)
            && (text is null || $"{m.Name} {e.Name}".Contains(text, StringComparison.OrdinalIgnoreCase));
    }

    JsonArray Navigate(string operation, JsonObject filter)
    {
        lock (x.Sync)
        {
            List<(BfMarket M, BfEvent E)> markets = x.Markets.Values.Where(m => Matches(m, filter))
                .Select(m => (m, x.Events[m.EventId])).ToList();
            IEnumerable<JsonNode> rows = operation switch
            {
                "listEventTypes" => markets.GroupBy(p => p.E.EventTypeId).Select(g => (JsonNode)new JsonObject
                {
                    ["eventType"] = new JsonObject { ["id"] = g.Key, ["name"] = x.Seed.EventTypes.First(t => t.Id == g.Key).Name },
                    ["marketCount"] = g.Count(),
                }),
                "listCompetitions" => markets.Where(p => p.E.CompetitionId is not null).GroupBy(p => p.E.CompetitionId!)
                    .Select(g => (JsonNode)new JsonObject
                    {
                        ["competition"] = new JsonObject { ["id"] = g.Key, ["name"] = x.Seed.Competitions.First(c => c.Id == g.Key).Name },
                        ["marketCount"] = g.Count(),
                        ["competitionRegion"] = x.Seed.Competitions.First(c => c.Id == g.Key).Region,
                    }),
                "listCountries" => markets.GroupBy(p => p.E.CountryCode).Select(g => (JsonNode)new JsonObject
                    { ["countryCode"] = g.Key, ["marketCount"] = g.Count() }),
                _ => markets.GroupBy(p => p.E).Select(g => (JsonNode)new JsonObject
                    { ["event"] = Event(g.Key), ["marketCount"] = g.Count() }),
            };
            return new JsonArray(rows.ToArray());
        }
    }

    static JsonObject Event(BfEvent e) => new()
    {
        ["id"] = e.Id, ["name"] = e.Name, ["countryCode"] = e.CountryCode, ["timezone"] = e.Timezone,
        ["venue"] = e.Venue, ["openDate"] = e.OpenDate,
    };

    JsonArray Catalogue(JsonObject filter, List<string> projection, string? sort, int max)
    {
        lock (x.Sync)
        {
            IEnumerable<BfMarket> markets = x.Markets.Values.Where(m => Matches(m, filter));
            markets = sort switch
            {
                "FIRST_TO_START" => markets.OrderBy(m => m.Start),
                "MAXIMUM_TRADED" => markets.OrderByDescending(m => m.TotalMatched),
                _ => markets.OrderBy(m => m.Id, StringComparer.Ordinal),
            };
            return new JsonArray(markets.Take(max).Select(m =>
            {
                BfEvent e = x.Events[m.EventId];
                JsonObject row = new() { ["marketId"] = m.Id, ["marketName"] = m.Name, ["totalMatched"] = m.TotalMatched };
                if (projection.Contains("MARKET_START_TIME")) row["marketStartTime"] = m.Start;
                // The description's flags, times, regulator and base rate are the same for every
                // market here, with suspendTime set to the start, whereas the exchange describes
                // each market by its own settings.
                if (projection.Contains("MARKET_DESCRIPTION"))
                    row["description"] = new JsonObject
                    {
                        ["persistenceEnabled"] = true, ["bspMarket"] = false, ["marketTime"] = m.Start, ["suspendTime"] = m.Start,
                        ["bettingType"] = "ODDS", ["turnInPlayEnabled"] = true, ["marketType"] = m.MarketType,
                        ["regulator"] = "GIBRALTAR REGULATOR", ["marketBaseRate"] = x.Seed.CommissionRate * 100, ["discountAllowed"] = true,
                    };
                if (projection.Contains("RUNNER_DESCRIPTION"))
                    row["runners"] = new JsonArray(m.Runners.Select(r => (JsonNode)new JsonObject
                        { ["selectionId"] = r.Id, ["runnerName"] = r.Name, ["handicap"] = 0, ["sortPriority"] = r.Sort }).ToArray());
                if (projection.Contains("EVENT_TYPE"))
                    row["eventType"] = new JsonObject { ["id"] = e.EventTypeId, ["name"] = x.Seed.EventTypes.First(t => t.Id == e.EventTypeId).Name };
                if (projection.Contains("COMPETITION") && x.Seed.Competitions.FirstOrDefault(c => c.Id == e.CompetitionId) is { } comp)
                    row["competition"] = new JsonObject { ["id"] = comp.Id, ["name"] = comp.Name };
                if (projection.Contains("EVENT")) row["event"] = Event(e);
                return (JsonNode)row;
            }).ToArray());
        }
    }

    JsonArray Books(string user, List<string> marketIds, List<string>? priceData, string? orders)
    {
        lock (x.Sync)
        {
            JsonArray books = [];
            foreach (string id in marketIds)
            {
                if (!x.Markets.TryGetValue(id, out BfMarket? m)) continue;
                // The data-delay flag, completeness flag, winner count, runner status and
                // active-runner count are fixed here, so every runner counts as active and each
                // market has one winner, whereas the exchange reports them per market.
                books.Add(new JsonObject
                {
                    ["marketId"] = m.Id, ["isMarketDataDelayed"] = false, ["status"] = m.Status, ["betDelay"] = m.BetDelay,
                    ["bspReconciled"] = false, ["complete"] = true, ["inplay"] = m.InPlay, ["numberOfWinners"] = 1,
                    ["numberOfRunners"] = m.Runners.Count, ["numberOfActiveRunners"] = m.Runners.Count,
                    ["lastMatchTime"] = m.LastMatch, ["totalMatched"] = m.TotalMatched, ["version"] = m.Version,
                    ["runners"] = new JsonArray(m.Runners.Select(r =>
                    {
                        JsonObject runner = new()
                        {
                            ["selectionId"] = r.Id, ["handicap"] = 0, ["status"] = "ACTIVE",
                            ["lastPriceTraded"] = r.Ltp, ["totalMatched"] = r.Matched,
                        };
                        if (priceData is { Count: > 0 })
                        {
                            int depth = priceData.Contains("EX_ALL_OFFERS") ? int.MaxValue : priceData.Contains("EX_BEST_OFFERS") ? 3 : 0;
                            runner["ex"] = new JsonObject
                            {
                                ["availableToBack"] = BetfairExchange.Ladder(r.Back.Reverse(), depth),
                                ["availableToLay"] = BetfairExchange.Ladder(r.Lay, depth),
                                ["tradedVolume"] = priceData.Contains("EX_TRADED")
                                    ? new JsonArray(r.Traded.Select(t => (JsonNode)new JsonObject { ["price"] = t.Key, ["size"] = t.Value }).ToArray())
                                    : new JsonArray(),
                            };
                        }
                        if (orders is not null)
                            runner["orders"] = new JsonArray(x.Bets.Values
                                .Where(b => b.User == user && b.MarketId == m.Id && b.SelectionId == r.Id && Projected(b, orders))
                                .Select(b => (JsonNode)new JsonObject
                                {
                                    ["betId"] = b.Id, ["orderType"] = "LIMIT", ["status"] = b.Status, ["persistenceType"] = b.Persistence,
                                    ["side"] = b.Side, ["price"] = b.Price, ["size"] = b.Size, ["bspLiability"] = 0,
                                    ["placedDate"] = b.Placed, ["matchedDate"] = b.MatchedAt, ["avgPriceMatched"] = b.Average ?? 0m,
                                    ["sizeMatched"] = b.Matched, ["sizeRemaining"] = b.Remaining, ["sizeLapsed"] = b.Lapsed,
                                    ["sizeCancelled"] = b.Cancelled, ["sizeVoided"] = b.Voided,
                                }).ToArray());
                        return (JsonNode)runner;
                    }).ToArray()),
                });
            }
            return books;
        }
    }

    static bool Projected(BfBet b, string? projection) => projection switch
    {
        "EXECUTABLE" => b.Remaining > 0,
        "EXECUTION_COMPLETE" => b.Remaining <= 0,
        _ => true,
    };

    // ---- orders ----

    JsonObject CurrentOrders(string user, JsonObject body)
    {
        List<string>? betIds = Strings(body["betIds"]), marketIds = Strings(body["marketIds"]);
        string? projection = BetfairExchange.Str(body["orderProjection"]);
        int from = (int)BetfairExchange.Num(body["fromRecord"]);
        int count = (int)BetfairExchange.Num(body["recordCount"]) is > 0 and var n ? Math.Min(n, 1000) : 1000;
        lock (x.Sync)
        {
            List<BfBet> bets = x.Bets.Values
                .Where(b => b.User == user && (betIds is null || betIds.Contains(b.Id))
                    && (marketIds is null || marketIds.Contains(b.MarketId)) && Projected(b, projection))
                .OrderBy(b => b.Placed).ThenBy(b => b.Id, StringComparer.Ordinal).ToList();
            return new JsonObject
            {
                ["currentOrders"] = new JsonArray(bets.Skip(from).Take(count).Select(b => (JsonNode)BetfairExchange.CurrentOrder(b)).ToArray()),
                ["moreAvailable"] = bets.Count > from + count,
            };
        }
    }

    JsonObject ClearedOrders(string user, JsonObject body)
    {
        // Only SETTLED returns rows; for LAPSED, CANCELLED or VOIDED the exchange lists those
        // bets, while this stub always returns an empty list.
        if (BetfairExchange.Str(body["betStatus"]) != "SETTLED") return new JsonObject { ["clearedOrders"] = new JsonArray(), ["moreAvailable"] = false };
        List<string>? marketIds = Strings(body["marketIds"]);
        bool describe = body["includeItemDescription"]?.GetValue<bool>() ?? false;
        int from = (int)BetfairExchange.Num(body["fromRecord"]);
        int count = (int)BetfairExchange.Num(body["recordCount"]) is > 0 and var n ? Math.Min(n, 1000) : 1000;
        DateTimeOffset today = DateTimeOffset.UtcNow.Date;
        List<JsonObject> bets = x.Seed.Cleared
            .Where(c => BetfairExchange.Str(c["username"]) == user
                && (marketIds is null || marketIds.Contains(BetfairExchange.Str(c["marketId"]) ?? "")))
            .ToList();
        List<JsonNode> rows;
        // Only MARKET grouping is done here; any other groupBy, such as EVENT, RUNNER or SIDE,
        // falls through to one row per bet.
        if (BetfairExchange.Str(body["groupBy"]) == "MARKET")
        {
            // Commission is charged on a market's net winnings.
            rows = bets.GroupBy(c => BetfairExchange.Str(c["marketId"])!).Select(g =>
            {
                decimal profit = g.Sum(c => BetfairExchange.Num(c["profit"]));
                return (JsonNode)new JsonObject
                {
                    ["eventTypeId"] = g.First()["eventTypeId"]?.DeepClone(), ["eventId"] = g.First()["eventId"]?.DeepClone(),
                    ["marketId"] = g.Key, ["betCount"] = g.Count(), ["profit"] = profit,
                    ["commission"] = Math.Round(Math.Max(0m, profit) * x.Seed.CommissionRate, 2),
                };
            }).ToList();
        }
        else
        {
            rows = bets.Select(c =>
            {
                // Settled, placed, matched and market start times are built from the seed row's
                // day count at fixed hours of a UTC day, whereas the exchange reports each bet's
                // real times.
                DateTimeOffset settled = today.AddDays(-(int)BetfairExchange.Num(c["settledDaysAgo"])).AddHours(18);
                JsonObject row = new()
                {
                    ["eventTypeId"] = c["eventTypeId"]?.DeepClone(), ["eventId"] = c["eventId"]?.DeepClone(),
                    ["marketId"] = c["marketId"]?.DeepClone(), ["selectionId"] = c["selectionId"]?.DeepClone(),
                    ["handicap"] = 0, ["betId"] = c["betId"]?.DeepClone(), ["placedDate"] = settled.AddHours(-3),
                    ["persistenceType"] = "LAPSE", ["orderType"] = "LIMIT", ["side"] = c["side"]?.DeepClone(),
                    ["betOutcome"] = c["betOutcome"]?.DeepClone(), ["priceRequested"] = c["priceRequested"]?.DeepClone(),
                    ["settledDate"] = settled, ["lastMatchedDate"] = settled.AddHours(-3), ["betCount"] = 1,
                    ["priceMatched"] = c["priceMatched"]?.DeepClone(), ["sizeSettled"] = c["sizeSettled"]?.DeepClone(),
                    ["profit"] = c["profit"]?.DeepClone(),
                };
                if (describe)
                    row["itemDescription"] = new JsonObject
                    {
                        ["eventTypeDesc"] = c["eventTypeDesc"]?.DeepClone(), ["eventDesc"] = c["eventDesc"]?.DeepClone(),
                        ["marketDesc"] = c["marketDesc"]?.DeepClone(), ["runnerDesc"] = c["runnerDesc"]?.DeepClone(),
                        ["marketStartTime"] = settled.AddHours(-2),
                    };
                return (JsonNode)row;
            }).ToList();
        }
        return new JsonObject
        {
            ["clearedOrders"] = new JsonArray(rows.Skip(from).Take(count).ToArray()),
            ["moreAvailable"] = rows.Count > from + count,
        };
    }

    /// <summary>A score seed row's event id as text.</summary>
    public static string Id(JsonObject score) => score["eventId"]!.GetValue<long>().ToString(CultureInfo.InvariantCulture);
}
