// Stands in for SX Bet's REST API (api.sx.bet, api.toronto.sx.bet): the calls BetSx.Net.Api BetSxRestClient makes, every reply
// in the {"status":"success","data":...} envelope, the API key in the x-sx-api-key header.
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace StandIn.BetSx;

public sealed class BetSxStandIn : IStandIn
{
    static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web) { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

    readonly BetSxExchange _sx = new();
    readonly BetSxRealtime _realtime;

    public BetSxStandIn() => _realtime = new BetSxRealtime(_sx);

    static IResult Ok(object data) => Results.Json(new { status = "success", data }, Json);

    static IResult Fail(int status, string message, string? errorCode = null) =>
        Results.Json(new { status = "failure", message, errorCode }, Json, statusCode: status);

    static IResult Unauthorized() => Fail(401, "Unauthorized: invalid API key");

    SxAccount? Caller(HttpContext ctx) => _sx.AccountOf(ctx.Request.Headers["x-sx-api-key"].ToString());

    static string? Q(HttpContext ctx, string name) => ctx.Request.Query[name].ToString() is { Length: > 0 } v ? v : null;

    /// <summary>One page of rows from the offset in nextKey, the key of the next page when there is one.</summary>
    static (List<T> Rows, string? Next) Page<T>(List<T> rows, string? key, int size)
    {
        int from = int.TryParse(key, out int k) ? k : 0;
        var page = rows.Skip(from).Take(size).ToList();
        return (page, from + size < rows.Count ? (from + size).ToString(CultureInfo.InvariantCulture) : null);
    }

    public void Map(WebApplication app)
    {
        _realtime.Map(app);
        var api = app.MapGroup("").RequireHost("api.sx.bet", "api.toronto.sx.bet");

        api.MapGet("/metadata/obv3", () => { lock (_sx.Gate) return Ok(_sx.Metadata); });
        api.MapGet("/sports", () => { lock (_sx.Gate) return Ok(_sx.Sports); });

        api.MapGet("/leagues/active", (HttpContext ctx) =>
        {
            int sport = int.TryParse(Q(ctx, "sportId"), out int s) ? s : 0;
            lock (_sx.Gate)
                return Ok(_sx.Leagues.Where(l => (int?)l!["sportId"] == sport
                    && _sx.Markets.Any(m => (long?)m["leagueId"] == (long?)l["leagueId"] && (string?)m["status"] == "ACTIVE")).ToList());
        });

        api.MapGet("/markets/active", (HttpContext ctx) =>
        {
            var sports = Q(ctx, "sportIds")?.Split(',');
            string? league = Q(ctx, "leagueId"), eventId = Q(ctx, "eventId"), group = Q(ctx, "betGroup");
            bool live = Q(ctx, "liveOnly") == "true", main = Q(ctx, "onlyMainLine") == "true";
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            lock (_sx.Gate)
            {
                var rows = _sx.Markets.Where(m => (string?)m["status"] == "ACTIVE"
                    && (sports == null || sports.Contains(m["sportId"]!.ToString()))
                    && (league == null || m["leagueId"]!.ToString() == league)
                    && (eventId == null || (string?)m["sportXeventId"] == eventId)
                    && (group == null || (string?)m["betGroup"] == group)
                    && (!live || (long)m["gameTime"]! <= now)
                    && (!main || (bool?)m["mainLine"] == true)).ToList();
                var (page, next) = Page(rows, Q(ctx, "paginationKey"), int.TryParse(Q(ctx, "pageSize"), out int n) ? n : 100);
                return Ok(new { markets = page, nextKey = next });
            }
        });

        api.MapGet("/markets/find", (HttpContext ctx) =>
        {
            var hashes = Q(ctx, "marketHashes")?.Split(',') ?? [];
            lock (_sx.Gate) return Ok(hashes.Select(_sx.Market).Where(m => m != null).ToList());
        });

        api.MapGet("/search", (HttpContext ctx) =>
        {
            string text = Q(ctx, "query") ?? "";
            lock (_sx.Gate)
                return Ok(_sx.Markets
                    .Where(m => ((string?)m["teamOneName"] + " " + (string?)m["teamTwoName"]).Contains(text, StringComparison.OrdinalIgnoreCase))
                    .GroupBy(m => (string?)m["sportXeventId"]).Select(g => g.First())
                    .Select(m => new
                    {
                        eventId = (string?)m["sportXeventId"], gameTime = DateTimeOffset.FromUnixTimeSeconds((long)m["gameTime"]!),
                        teamOneName = (string?)m["teamOneName"], teamTwoName = (string?)m["teamTwoName"],
                        league = _sx.Leagues.FirstOrDefault(l => (long?)l!["leagueId"] == (long?)m["leagueId"])
                    }).ToList());
        });

        api.MapGet("/fixture/status", (HttpContext ctx) =>
        {
            var ids = Q(ctx, "sportXEventIds")?.Split(',') ?? [];
            lock (_sx.Gate)
                return Ok(ids.Where(_sx.FixtureStatus.ContainsKey).ToDictionary(id => id, id => new { status = _sx.FixtureStatus[id] }));
        });

        api.MapGet("/live-scores", (HttpContext ctx) =>
        {
            var ids = Q(ctx, "sportXEventIds")?.Split(',') ?? [];
            lock (_sx.Gate) return Ok(_sx.LiveScores.Where(s => ids.Contains((string?)s!["sportXeventId"])).ToList());
        });

        api.MapGet("/orderbook-v3/snapshot/market", (HttpContext ctx) =>
        {
            string hash = Q(ctx, "marketHash") ?? "";
            lock (_sx.Gate)
                return _sx.Market(hash) == null ? Fail(404, "market not found") : Ok(_sx.Book(hash));
        });

        api.MapGet("/trades-v3/public", (HttpContext ctx) =>
        {
            string? hash = Q(ctx, "marketHash"), eventId = Q(ctx, "eventId");
            lock (_sx.Gate)
            {
                var rows = _sx.Trades.Where(t => (hash == null || string.Equals((string?)t["marketHash"], hash, StringComparison.OrdinalIgnoreCase))
                    && (eventId == null || (string?)t["eventId"] == eventId)).Reverse().ToList();
                var (page, next) = Page(rows, Q(ctx, "nextKey"), int.TryParse(Q(ctx, "perPage"), out int n) ? n : 100);
                return Ok(new { trades = page, nextKey = next });
            }
        });

        // The caller's own account, the API key required.
        api.MapGet("/user/proxy", (HttpContext ctx) =>
        {
            lock (_sx.Gate)
                return Caller(ctx) is { } a ? Ok(new { obv3ProxyWalletAddress = a.Proxy, deployed = a.Deployed }) : Unauthorized();
        });

        api.MapGet("/user/balance-v3", (HttpContext ctx) =>
        {
            lock (_sx.Gate)
                return Caller(ctx) is not { } a ? Unauthorized() : Ok(new
                {
                    balances = new[]
                    {
                        new
                        {
                            tokenAddress = (string?)_sx.Metadata["activeAsset"]!["baseToken"], userAddress = a.Owner,
                            availableAmount = a.Available, pendingAvailableAmount = 0m, escrowedAmount = a.Escrowed, pendingEscrowAmount = 0m
                        }
                    }
                });
        });

        // A JWT whose subject is the account owner; the realtime socket takes it in its connect frame. No envelope.
        api.MapGet("/user/realtime-token-v3/api-key", (HttpContext ctx) =>
        {
            lock (_sx.Gate)
            {
                if (Caller(ctx) is not { } a) return Unauthorized();
                static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                // The third part is the fixed text standin rather than the HMAC-SHA256 signature
                // the HS256 header announces. The realtime stub accepts a token only by finding it
                // in Tokens, never by checking a signature.
                string token = B64("{\"alg\":\"HS256\",\"typ\":\"JWT\"}") + "." +
                               B64(JsonSerializer.Serialize(new { sub = a.Owner, jti = Guid.NewGuid().ToString("N") })) + ".standin";
                _sx.Tokens[token] = a.Owner;
                return Results.Json(new { token }, Json);
            }
        });

        api.MapPost("/orders-v3", async (HttpContext ctx) =>
        {
            var body = await JsonNode.ParseAsync(ctx.Request.Body);
            lock (_sx.Gate)
            {
                if (Caller(ctx) is not { } a) return Unauthorized();
                var orders = body?["orders"]?.AsArray();
                if (orders is not { Count: > 0 }) return Fail(400, "no orders");
                List<object> results = [];
                foreach (var o in orders)
                {
                    results.Add(_sx.Place(a, o!.AsObject(), out string? errorCode));
                    if (errorCode != null) return Fail(400, errorCode, errorCode);
                }
                return Ok(new { orders = results });
            }
        });

        api.MapDelete("/orders-v3", async (HttpContext ctx) =>
        {
            var body = await JsonNode.ParseAsync(ctx.Request.Body);
            lock (_sx.Gate)
            {
                if (Caller(ctx) is not { } a) return Unauthorized();
                List<object> cancelled = [], notCancelled = [];
                foreach (var o in body?["orders"]?.AsArray() ?? [])
                {
                    string id = (string?)o?["orderId"] ?? "";
                    if (_sx.Cancel(a, id) is { } reason) notCancelled.Add(new { orderId = id, reason });
                    else cancelled.Add(new { orderId = id });
                }
                return Ok(new { cancelled, notCancelled });
            }
        });

        api.MapGet("/orders-v3/{orderId}", (HttpContext ctx, string orderId) =>
        {
            lock (_sx.Gate)
            {
                if (Caller(ctx) is not { } a) return Unauthorized();
                return _sx.Orders.TryGetValue(orderId, out var o) && string.Equals(o.Maker, a.Owner, StringComparison.OrdinalIgnoreCase)
                    ? Ok(new { order = o.Json() })
                    : Fail(404, "order not found");
            }
        });

        api.MapGet("/orders-v3", (HttpContext ctx) =>
        {
            lock (_sx.Gate)
            {
                if (Caller(ctx) is not { } a) return Unauthorized();
                var rows = _sx.Orders.Values.Where(o => o.Status == "ACTIVE" && string.Equals(o.Maker, a.Owner, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(o => o.CreatedAt).Select(o => o.Json()).ToList();
                var (page, next) = Page(rows, Q(ctx, "nextKey"), 100);
                return Ok(new { orders = page, nextKey = next });
            }
        });

        api.MapGet("/fills-v3", (HttpContext ctx) =>
        {
            lock (_sx.Gate)
            {
                if (Caller(ctx) is not { } a) return Unauthorized();
                var rows = _sx.Fills.Where(f => string.Equals(f.Owner, a.Owner, StringComparison.OrdinalIgnoreCase)).ToList();
                if (Q(ctx, "sortAsc") != "true") rows.Reverse();
                var (page, next) = Page(rows, Q(ctx, "nextKey"), int.TryParse(Q(ctx, "perPage"), out int n) ? n : 100);
                return Ok(new { fills = page.Select(f => f.Json()).ToList(), nextKey = next });
            }
        });

        api.MapGet("/positions-v3", (HttpContext ctx) =>
        {
            lock (_sx.Gate)
            {
                if (Caller(ctx) is not { } a) return Unauthorized();
                var (page, next) = Page(_sx.Positions(a).ToList(), Q(ctx, "nextKey"), 100);
                return Ok(new { positions = page, nextKey = next });
            }
        });
    }
}
