// Stands in for BetDEX's REST API (prod.api.btdx.io and sandbox.api.btdx.io): sessions, categories, events,
// markets, prices, orders, trades, wallets and positions, in BetDEX's `{"_meta":…, <collection>[…], side lists}`
// envelopes; and for its stream (prod.stream.btdx.io, sandbox.stream.btdx.io) in BetDexStream.cs.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace StandIn.BetDex;

public sealed class BetDexStandIn : IStandIn
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    private readonly BetDexState _state = new();
    private readonly BetDexStream _stream;

    public BetDexStandIn() => _stream = new BetDexStream(_state, this);

    public void Map(WebApplication app)
    {
        var api = app.MapGroup("").RequireHost("prod.api.btdx.io", "sandbox.api.btdx.io");
        api.MapPost("/sessions", (Delegate)CreateSession);
        api.MapPost("/sessions/refresh", (Delegate)RefreshSession);
        api.MapGet("/categories", (HttpContext c) => Authed(c, _ => Ok(new
        {
            _meta = Meta("Categories", _state.Seed.Categories.Count),
            categories = _state.Seed.Categories.Select(x => new { id = x.Id, name = x.Name }),
        })));
        api.MapGet("/events", (HttpContext c) => Authed(c, _ => Events(c)));
        api.MapGet("/markets", (HttpContext c) => Authed(c, _ => Markets(c)));
        api.MapGet("/markets/{id}", (HttpContext c, string id) => Authed(c, _ =>
            _state.Market(id) is { } m ? Ok(MarketEnvelope([m], null)) : Error(404, "MarketNotFound", $"No market {id}")));
        api.MapGet("/markets/{id}/prices-v2", (HttpContext c, string id) => Authed(c, _ => Prices(id)));
        api.MapGet("/market-prices/ladder", (HttpContext c) => Authed(c, _ => Ok(new
        {
            _meta = Meta("PriceLadders", 1),
            marketPriceLadders = new[] { new { prices = Ladder } },
        })));
        api.MapPost("/orders", (Delegate)((HttpContext c) => AuthedAsync(c, s => PlaceAsync(c, s))));
        api.MapGet("/orders", (HttpContext c) => Authed(c, s => OrdersList(c, s)));
        api.MapGet("/orders/{id}", (HttpContext c, string id) => Authed(c, s => OneOrder(s, id)));
        api.MapPost("/orders/{id}/cancel", (HttpContext c, string id) => Authed(c, s => Cancel(s, id)));
        api.MapGet("/orders/{id}/trades", (HttpContext c, string id) => Authed(c, s => OrderTrades(s, id)));
        api.MapGet("/trades", (HttpContext c) => Authed(c, s => TradesList(c, s)));
        api.MapGet("/wallets/{id}", (HttpContext c, string id) => Authed(c, s => Wallet(s, id)));
        api.MapGet("/wallets/{id}/positions-all", (HttpContext c, string id) => Authed(c, s => Positions(s, id)));
        _stream.Map(app);
    }

    // ---- envelopes ----------------------------------------------------------

    internal static IResult Ok(object body) => Results.Json(body, Json);

    // Domain failures carry a title and details, as BetDEX's do.
    internal static IResult Error(int status, string title, string detail) =>
        Results.Json(new { title, details = new[] { detail } }, Json, statusCode: status);

    private static object Meta(string primary, int count, object? page = null) =>
        new { _primary_document = primary, _count = count, _page = page };

    private static object Ref(string collection, params string?[] ids) =>
        new { _ref = collection, _ids = ids.Where(i => i is not null).ToArray() };

    private static (List<T> Items, object Page) Paged<T>(HttpContext c, IReadOnlyList<T> all, int defaultSize = 50)
    {
        var size = int.TryParse(c.Request.Query["size"], out var s) && s > 0 ? s : defaultSize;
        var number = int.TryParse(c.Request.Query["page"], out var p) && p >= 0 ? p : 0;
        var pages = Math.Max(1, (all.Count + size - 1) / size);
        return (all.Skip(number * size).Take(size).ToList(),
            new { _pageNumber = number, _pageSize = size, _totalElements = all.Count, _totalPages = pages });
    }

    private Session? Auth(HttpContext c)
    {
        var header = c.Request.Headers.Authorization.ToString();
        return _state.Authorize(header.StartsWith("Bearer ", StringComparison.Ordinal) ? header[7..] : null);
    }

    // Platform failures carry an errorCode and errorMessage.
    private static IResult Unauthorized() =>
        Results.Json(new { errorCode = "UNAUTHORIZED", errorMessage = "Missing, unknown or expired access token" }, Json, statusCode: 401);

    private IResult Authed(HttpContext c, Func<Session, IResult> next) => Auth(c) is { } s ? next(s) : Unauthorized();

    private async Task<IResult> AuthedAsync(HttpContext c, Func<Session, Task<IResult>> next) =>
        Auth(c) is { } s ? await next(s) : Unauthorized();

    // ---- sessions -------------------------------------------------------------

    private sealed record SessionBody(string? AppId, string? WalletId, string? ApiKey, string? RefreshToken);

    private static object SessionEnvelope(Session s) => new
    {
        _meta = Meta("Sessions", 1),
        sessions = new[]
        {
            new { accessToken = s.Access, refreshToken = s.Refresh, accessExpiresAt = s.AccessExpires, refreshExpiresAt = s.RefreshExpires },
        },
    };

    private async Task<IResult> CreateSession(HttpContext c)
    {
        var body = await c.Request.ReadFromJsonAsync<SessionBody>(Json);
        return _state.Login(body?.AppId, body?.ApiKey, body?.WalletId) is { } s
            ? Ok(SessionEnvelope(s))
            : Error(401, "Unauthorized", "Unknown app id, API key or wallet id");
    }

    private async Task<IResult> RefreshSession(HttpContext c)
    {
        var body = await c.Request.ReadFromJsonAsync<SessionBody>(Json);
        return _state.Refresh(body?.RefreshToken) is { } s
            ? Ok(SessionEnvelope(s))
            : Error(401, "InvalidRefreshToken", "Unknown or expired refresh token");
    }

    // ---- catalog ----------------------------------------------------------------

    private object EventSummary(EventSeed e) => new
    {
        id = e.Id, name = e.Name, active = true, expectedStartTime = _state.StartOf(e),
        eventGroup = Ref("eventGroups", e.EventGroupId),
    };

    private static object GroupSummary(NamedSeed g) => new { id = g.Id, name = g.Name, subcategory = Ref("subcategories", g.SubcategoryId) };

    private static object SubcategorySummary(NamedSeed s) => new { id = s.Id, name = s.Name, category = Ref("categories", s.CategoryId) };

    private (List<object> Groups, List<object> Subcategories, List<object> Categories) SideLists(IEnumerable<EventSeed> events)
    {
        var groups = events.Select(e => _state.Group(e.EventGroupId)).OfType<NamedSeed>().DistinctBy(g => g.Id).ToList();
        var subs = groups.Select(g => _state.Subcategory(g.SubcategoryId!)).OfType<NamedSeed>().DistinctBy(s => s.Id).ToList();
        var cats = _state.Seed.Categories.Where(c => subs.Any(s => s.CategoryId == c.Id))
            .Select(c => (object)new { id = c.Id, name = c.Name }).ToList();
        return (groups.Select(GroupSummary).ToList(), subs.Select(SubcategorySummary).ToList(), cats);
    }

    private IResult Events(HttpContext c)
    {
        var categories = c.Request.Query["categoryIds"].Where(v => v is not null).ToHashSet();
        var all = _state.Seed.Events
            .Where(e => categories.Count == 0 || categories.Contains(_state.CategoryOf(e) ?? ""))
            .OrderBy(e => e.StartsInMinutes).ToList();
        var (items, page) = Paged(c, all);
        var (groups, subs, cats) = SideLists(items);
        return Ok(new
        {
            _meta = Meta("Events", items.Count, page),
            events = items.Select(EventSummary),
            eventGroups = groups, subcategories = subs, categories = cats,
        });
    }

    private object MarketJson(MarketSeed m)
    {
        var started = _state.Event(m.EventId) is { } e && _state.StartOf(e) <= DateTimeOffset.UtcNow;
        return new
        {
            id = m.Id, @event = Ref("events", m.EventId), name = m.Name, currencyId = "USDT",
            inPlayStatus = started ? "InPlay" : "PrePlay", inPlayDelay = 0, published = true, suspended = false,
            status = "Open", marketOutcomes = Ref("marketOutcomes", m.Outcomes.Select(o => o.Id).ToArray()),
        };
    }

    private object MarketEnvelope(List<MarketSeed> markets, object? page)
    {
        var events = markets.Select(m => _state.Event(m.EventId)).OfType<EventSeed>().DistinctBy(e => e.Id).ToList();
        var (groups, subs, cats) = SideLists(events);
        return new
        {
            _meta = Meta("Markets", markets.Count, page),
            markets = markets.Select(MarketJson),
            marketOutcomes = markets.SelectMany(m => m.Outcomes.Select((o, i) => new { id = o.Id, title = o.Title, ordering = i })),
            events = events.Select(EventSummary),
            eventGroups = groups, subcategories = subs, categories = cats,
        };
    }

    private IResult Markets(HttpContext c)
    {
        var events = c.Request.Query["eventIds"].Where(v => v is not null).ToHashSet();
        var statuses = c.Request.Query["statuses"].Where(v => v is not null).ToHashSet();
        var all = _state.Seed.Markets
            .Where(m => events.Count == 0 || events.Contains(m.EventId))
            .Where(m => statuses.Count == 0 || statuses.Contains("Open"))
            .ToList();
        var (items, page) = Paged(c, all);
        return Ok(MarketEnvelope(items, page));
    }

    internal static readonly decimal[] Ladder = BuildLadder();

    private static decimal[] BuildLadder()
    {
        var steps = new (decimal Upto, decimal Step)[]
            { (2m, .01m), (3m, .02m), (4m, .05m), (6m, .1m), (10m, .2m), (20m, .5m), (30m, 1m), (50m, 2m), (100m, 5m), (1000m, 10m) };
        var prices = new List<decimal>();
        foreach (var (upto, step) in steps)
            for (var price = prices.LastOrDefault(1m) + step; price <= upto; price += step)
                prices.Add(price);
        return prices.ToArray();
    }

    /// <summary>The market's book and what matched at each rung. Call under the state's gate.</summary>
    internal List<(string Side, string Outcome, decimal Price, decimal Amount, decimal Matched)> Book(string marketId)
    {
        var rows = _state.Liquidity(marketId)
            .Select(l => (l.Key.Side, l.Key.Outcome, l.Key.Price, l.Value, 0m)).ToList();
        foreach (var ((outcome, price), matched) in _state.Traded.GetValueOrDefault(marketId) ?? new())
        {
            var at = rows.FindIndex(r => r.Outcome == outcome && r.Price == price);
            if (at >= 0) rows[at] = rows[at] with { Item5 = matched };
            else rows.Add(("For", outcome, price, 0m, matched));
        }
        return rows.OrderBy(r => r.Outcome).ThenBy(r => r.Side).ThenBy(r => r.Price).ToList();
    }

    private IResult Prices(string marketId)
    {
        if (_state.Market(marketId) is null)
            return Error(404, "MarketNotFound", $"No market {marketId}");
        lock (_state.Gate)
        {
            var book = Book(marketId);
            return Ok(new
            {
                _meta = Meta("Prices", 1),
                prices = new[]
                {
                    new
                    {
                        marketId, liquidity = book.Sum(r => r.Amount), traded = book.Sum(r => r.Matched),
                        prices = book.Select(r => new { side = r.Side, outcomeId = r.Outcome, price = r.Price, amount = r.Amount, matched = r.Matched }),
                    },
                },
            });
        }
    }

    // ---- orders and trades ----------------------------------------------------------

    internal object OrderJson(OrderRec o) => new
    {
        id = o.Id, appId = o.AppId, market = Ref("markets", o.MarketId), walletId = o.WalletId, side = o.Side,
        outcomeId = o.OutcomeId,
        outcomeTitle = _state.Market(o.MarketId)?.Outcomes.FirstOrDefault(x => x.Id == o.OutcomeId)?.Title,
        price = o.Price, stake = o.Stake, stakeUnmatched = o.Unmatched, stakeVoided = o.Voided,
        keepWhenInPlay = o.KeepWhenInPlay, createdAt = o.CreatedAt, modifiedAt = o.ModifiedAt,
        reference = o.Reference, status = o.Status, matchBehavior = o.MatchBehavior,
    };

    private static object TradeJson(TradeRec t) => new
    {
        id = t.Id, walletId = t.WalletId, market = Ref("markets", t.MarketId), order = Ref("orders", t.OrderId),
        side = t.Side, outcomeId = t.OutcomeId, price = t.Price, stake = t.Stake, createdAt = t.CreatedAt,
        modifiedAt = t.CreatedAt,
    };

    private object OrderEnvelope(IEnumerable<OrderRec> orders, object? page = null)
    {
        var list = orders.ToList();
        return new { _meta = Meta("Orders", list.Count, page), orders = list.Select(OrderJson) };
    }

    private sealed record OrderBody(string? WalletId, string? MarketId, string? Side, string? OutcomeId, decimal? Price,
        decimal? Stake, bool? KeepWhenInPlay, string? MatchBehavior, string? Reference);

    private async Task<IResult> PlaceAsync(HttpContext c, Session s)
    {
        OrderBody? body;
        try { body = await c.Request.ReadFromJsonAsync<OrderBody>(Json); }
        catch (JsonException ex) { return Error(400, "InvalidRequest", ex.Message); }
        if (body is null) return Error(400, "InvalidRequest", "No order in the body");
        var changes = new Changes();
        var (order, error) = _state.Place(s, new BetDexState.PlaceRequest(body.WalletId, body.MarketId, body.Side,
            body.OutcomeId, body.Price ?? 0m, body.Stake ?? 0m, body.KeepWhenInPlay ?? false, body.MatchBehavior,
            body.Reference), changes);
        if (error is { } e) return Error(e.Item1 == "Forbidden" ? 403 : 400, e.Item1, e.Item2);
        _stream.Publish(changes);
        lock (_state.Gate) return Ok(OrderEnvelope([order!]));
    }

    private IResult Cancel(Session s, string id)
    {
        var changes = new Changes();
        var (order, error) = _state.Cancel(s, id, changes);
        if (error is { } e) return Error(e.Item1 == "OrderNotFound" ? 404 : 400, e.Item1, e.Item2);
        _stream.Publish(changes);
        lock (_state.Gate) return Ok(OrderEnvelope([order!]));
    }

    private IResult OneOrder(Session s, string id)
    {
        lock (_state.Gate)
            return _state.Orders.FirstOrDefault(o => o.Id == id && o.WalletId == s.WalletId) is { } o
                ? Ok(OrderEnvelope([o]))
                : Error(404, "OrderNotFound", $"No order {id} in this wallet");
    }

    private IResult OrdersList(HttpContext c, Session s)
    {
        var statuses = c.Request.Query["statuses"].Where(v => v is not null).ToHashSet();
        var markets = c.Request.Query["marketIds"].Where(v => v is not null).ToHashSet();
        lock (_state.Gate)
        {
            var all = _state.Orders
                .Where(o => o.WalletId == s.WalletId)
                .Where(o => statuses.Count == 0 || statuses.Contains(o.Status))
                .Where(o => markets.Count == 0 || markets.Contains(o.MarketId))
                .OrderByDescending(o => o.CreatedAt).ToList();
            var (items, page) = Paged(c, all);
            return Ok(OrderEnvelope(items, page));
        }
    }

    private IResult OrderTrades(Session s, string id)
    {
        lock (_state.Gate)
        {
            if (_state.Orders.FirstOrDefault(o => o.Id == id && o.WalletId == s.WalletId) is not { } o)
                return Error(404, "OrderNotFound", $"No order {id} in this wallet");
            return Ok(new { _meta = Meta("Trades", o.Trades.Count), trades = o.Trades.Select(TradeJson) });
        }
    }

    private IResult TradesList(HttpContext c, Session s)
    {
        lock (_state.Gate)
        {
            var all = _state.Trades.Where(t => t.WalletId == s.WalletId).OrderByDescending(t => t.CreatedAt).ToList();
            var (items, page) = Paged(c, all);
            var markets = items.Select(t => _state.Market(t.MarketId)).OfType<MarketSeed>().DistinctBy(m => m.Id).ToList();
            var events = markets.Select(m => _state.Event(m.EventId)).OfType<EventSeed>().DistinctBy(e => e.Id).ToList();
            var (groups, subs, cats) = SideLists(events);
            return Ok(new
            {
                _meta = Meta("Trades", items.Count, page),
                trades = items.Select(TradeJson),
                markets = markets.Select(m => new { id = m.Id, name = m.Name, status = "Open", @event = Ref("events", m.EventId) }),
                events = events.Select(EventSummary),
                eventGroups = groups, subcategories = subs, categories = cats,
            });
        }
    }

    // ---- wallets ----------------------------------------------------------------------

    internal object BalanceJson(string walletId)
    {
        var currency = _state.Seed.Wallets.First(w => w.Id == walletId).CurrencyId;
        return new { currencyId = currency, balance = _state.Balances[walletId], balanceAvailable = _state.Available(walletId) };
    }

    private IResult Wallet(Session s, string id)
    {
        if (id != s.WalletId) return Error(403, "Forbidden", $"Wallet {id} is not the session's wallet");
        lock (_state.Gate)
            return Ok(new { _meta = Meta("Wallets", 1), wallets = new[] { new { id, balances = new[] { BalanceJson(id) } } } });
    }

    private IResult Positions(Session s, string id)
    {
        if (id != s.WalletId) return Error(403, "Forbidden", $"Wallet {id} is not the session's wallet");
        lock (_state.Gate)
        {
            var held = _state.Exposures.GetValueOrDefault(id) ?? new();
            return Ok(new
            {
                _meta = Meta("MarketPositions", held.Count),
                positions = held.Select(p => new
                {
                    market = Ref("markets", p.Key), walletId = id,
                    exposures = p.Value.ToDictionary(x => x.Key, x => x.Value),
                }),
            });
        }
    }
}
