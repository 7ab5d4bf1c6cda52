// Stands in for Polymarket's servers: Gamma (gamma-api), the CLOB (clob), the Data API (data-api), the relayer
// (relayer-v2) over HTTPS, and the websockets ws-subscriptions-clob /ws/market and /ws/user and sports-api /ws.
using System.Net.WebSockets;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using GalmeLia.Crypto;

namespace StandIn.Polymarket;

/// <summary>
/// Handles the requests the client sends to Polymarket's Gamma, CLOB, Data API and relayer hosts,
/// plus the market, user and sports websockets, all against one in-memory exchange.
/// </summary>
public sealed class PolymarketStandIn : IStandIn
{
    private const string Gamma = "gamma-api.polymarket.com", Clob = "clob.polymarket.com", Data = "data-api.polymarket.com",
        Relayer = "relayer-v2.polymarket.com", Feed = "ws-subscriptions-clob.polymarket.com", Sports = "sports-api.polymarket.com";
    private static readonly JsonSerializerOptions Json = new();
    private readonly PolyExchange _x = new(Path.Combine(AppContext.BaseDirectory, "Polymarket", "seed.json"));
    private readonly List<Socket> _market = [], _user = [], _sports = [];

    private sealed class Socket(WebSocket ws)
    {
        private readonly SemaphoreSlim _send = new(1, 1);
        public readonly HashSet<string> Assets = [];
        public string? Key;
        public async Task SendAsync(object frame)
        {
            var bytes = frame is string text ? Encoding.UTF8.GetBytes(text) : JsonSerializer.SerializeToUtf8Bytes(frame, Json);
            await _send.WaitAsync();
            try { if (ws.State == WebSocketState.Open) await ws.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None); }
            catch (Exception e) when (e is WebSocketException or ObjectDisposedException or OperationCanceledException) { }
            finally { _send.Release(); }
        }
    }

    private static IResult Ok(object body) => Results.Json(body, Json);
    private static IResult Error(int status, string error) => Results.Json(new { error }, Json, statusCode: status);
    private static async Task<string> BodyAsync(HttpRequest r) { using var reader = new StreamReader(r.Body); return await reader.ReadToEndAsync(); }

    public void Map(WebApplication app)
    {
        MapGamma(app.MapGroup("").RequireHost(Gamma));
        MapClob(app.MapGroup("").RequireHost(Clob));
        MapData(app.MapGroup("").RequireHost(Data));
        MapRelayer(app.MapGroup("").RequireHost(Relayer));
        app.Map("/ws/market", ctx => ServeAsync(ctx, _market, MarketFrameAsync)).RequireHost(Feed);
        app.Map("/ws/user", ctx => ServeAsync(ctx, _user, UserFrameAsync)).RequireHost(Feed);
        app.Map("/ws", ctx => ServeAsync(ctx, _sports, (s, _) => Task.CompletedTask, s =>
        {
            lock (_x.Gate) return s.SendAsync(_x.Seed.Events.Where(e => e.GameId is not null).Select(_x.Game).ToList());
        })).RequireHost(Sports);
    }

    /// <summary>The sports feed pushes each live game's clock every two seconds.</summary>
    public void Start(X509Certificate2 certificate, CancellationToken stop) => _ = Task.Run(async () =>
    {
        while (!stop.IsCancellationRequested)
        {
            await Task.Delay(2000, stop).ContinueWith(_ => { });
            List<object> games;
            lock (_x.Gate)
            {
                games = [];
                foreach (var e in _x.Seed.Events.Where(e => e.GameId is not null && e.Live && !e.Ended))
                {
                    e.Elapsed++;
                    games.Add(_x.Game(e));
                }
            }
            foreach (var game in games) await BroadcastAsync(_sports, s => true, game);
        }
    });

    // ── Gamma ────────────────────────────────────────────────────────────

    private void MapGamma(RouteGroupBuilder g)
    {
        g.MapGet("/tags/slug/{slug}", (string slug) => _x.Seed.Tags.FirstOrDefault(t => t.Slug == slug) is { } t
            ? Ok(_x.Tag(t.Id)) : Error(404, "tag not found"));
        g.MapGet("/tags/slug/{slug}/related-tags/tags", (string slug) =>
            Ok(_x.Seed.RelatedTags.GetValueOrDefault(slug, []).Select(_x.Tag).ToList()));
        g.MapGet("/sports", () => Ok(_x.Seed.Sports.Select(s => new { name = s.Name, tags = s.Tags, primaryTagId = s.PrimaryTagId, resolution = s.Resolution, image = s.Image })));
        g.MapGet("/events/{id}", (string id) =>
        {
            lock (_x.Gate)
                return _x.Seed.Events.FirstOrDefault(e => e.Id == id) is { } e ? Ok(_x.GammaEvent(e)) : Error(404, "event not found");
        });
        g.MapGet("/events", (HttpRequest r) =>
        {
            var q = r.Query;
            string? Q(string k) => q[k].FirstOrDefault();
            IEnumerable<PolySeed.Event> list = _x.Seed.Events;
            bool HasTag(PolySeed.Event e, string id) => e.Tags.Contains(id);
            bool HasSlug(PolySeed.Event e, string slug) => e.Tags.Any(t => _x.Seed.Tags.Any(x => x.Id == t && x.Slug == slug));
            foreach (var id in q["tag_id"]) list = list.Where(e => HasTag(e, id!));
            foreach (var slug in q["tag_slug"]) list = list.Where(e => HasSlug(e, slug!));
            foreach (var id in q["exclude_tag_id"]) list = list.Where(e => !HasTag(e, id!));
            if (Q("closed") == "false") list = list.Where(e => e.Markets.Any(m => !m.Closed));
            if (Q("active") == "true") list = list.Where(e => !e.Ended);
            if (Q("game_id") is { } game) list = list.Where(e => e.GameId == game);
            if (Q("event_date") is { } day) list = list.Where(e => e.Start.ToLocalTime().ToString("yyyy-MM-dd") == day);
            if (DateTimeOffset.TryParse(Q("start_date_min"), out var min)) list = list.Where(e => e.Start >= min);
            if (DateTimeOffset.TryParse(Q("start_date_max"), out var max)) list = list.Where(e => e.Start <= max);
            // Events carry no end time here, so the end is taken as three hours after the start.
            // Gamma filters end_date_min on the event's own end date.
            if (DateTimeOffset.TryParse(Q("end_date_min"), out var end)) list = list.Where(e => e.Start.AddHours(3) >= end);
            var ascending = Q("ascending") == "true";
            // Only the listed order names sort, and each sorts on start time or volume alone.
            // endDate sorts like startDate, and volume24hr, liquidity and competitive sort like
            // volume, whereas Gamma sorts on the field named. Any other name keeps the seed order.
            list = Q("order") switch
            {
                "startDate" or "endDate" => ascending ? list.OrderBy(e => e.Start) : list.OrderByDescending(e => e.Start),
                "volume" or "volume24hr" or "liquidity" or "competitive" => ascending ? list.OrderBy(e => e.Volume) : list.OrderByDescending(e => e.Volume),
                _ => list,
            };
            var offset = int.TryParse(Q("offset"), out var o) ? o : 0;
            var limit = int.TryParse(Q("limit"), out var l) ? l : 20;
            lock (_x.Gate) return Ok(list.Skip(offset).Take(limit).Select(_x.GammaEvent).ToList());
        });
        g.MapGet("/markets", (HttpRequest r) =>
        {
            var ids = r.Query["condition_ids"].SelectMany(v => v!.Split(',')).ToHashSet(StringComparer.OrdinalIgnoreCase);
            var closed = r.Query["closed"].FirstOrDefault() == "true";
            // Like Gamma, resolved markets only show when closed=true is asked for.
            return Ok(_x.Markets.Values.Where(m => (ids.Count == 0 || ids.Contains(m.ConditionId)) && m.Closed == closed)
                .Select(m => _x.GammaMarket(m, true)).ToList());
        });
        g.MapGet("/public-search", (string q, int? limit_per_type) =>
        {
            var hits = _x.Seed.Events.Where(e => e.Title.Contains(q, StringComparison.OrdinalIgnoreCase)).Take(limit_per_type ?? 10);
            lock (_x.Gate)
                return Ok(new
                {
                    events = hits.Select(_x.GammaEvent).ToList(),
                    tags = _x.Seed.Tags.Where(t => t.Label.Contains(q, StringComparison.OrdinalIgnoreCase)).Select(t => _x.Tag(t.Id)).ToList(),
                });
        });
        g.MapGet("/public-profile", (string address) =>
        {
            // The name is cut from the owner address and the creation time is a fixed value, where
            // Gamma returns the profile's own name and creation time.
            lock (_x.Gate)
                return _x.ByOwner.TryGetValue(address, out var a)
                    ? Ok(new { proxyWallet = a.Wallet, name = "standin-" + a.Owner[2..8], createdAt = "2026-05-04T00:00:00Z" })
                    : Error(404, "profile not found");
        });
    }

    // ── CLOB ─────────────────────────────────────────────────────────────

    private PolyAccount? L2(HttpContext ctx, string body)
    {
        var h = ctx.Request.Headers;
        if (!_x.ByKey.TryGetValue(h["POLY_API_KEY"].ToString(), out var a)) return null;
        var expected = PolySigning.Hmac(a.Secret, h["POLY_TIMESTAMP"].ToString(), ctx.Request.Method, ctx.Request.Path, body);
        return h["POLY_PASSPHRASE"] == a.Passphrase && PolySigning.Same(h["POLY_ADDRESS"], a.Owner) && h["POLY_SIGNATURE"] == expected ? a : null;
    }

    private string? L1(HttpContext ctx)
    {
        var h = ctx.Request.Headers;
        var address = h["POLY_ADDRESS"].ToString();
        var signer = PolySigning.ClobAuthSigner(address, h["POLY_TIMESTAMP"].ToString(), h["POLY_NONCE"].ToString() is { Length: > 0 } n ? n : "0",
            h["POLY_SIGNATURE"].ToString(), _x.Seed.ChainId);
        return PolySigning.Same(signer, address) ? EthCrypto.ToChecksumAddress(address) : null;
    }

    private static object Creds(PolyAccount a) => new { apiKey = a.ApiKey, secret = a.Secret, passphrase = a.Passphrase };

    private async Task PushAsync(PolyPush push)
    {
        foreach (var (key, frame) in push.User) await BroadcastAsync(_user, s => s.Key == key, frame);
        foreach (var (token, frame) in push.Market) await BroadcastAsync(_market, s => s.Assets.Contains(token), frame);
    }

    private void MapClob(RouteGroupBuilder g)
    {
        g.MapGet("/markets/{id}", (string id) =>
        {
            if (!_x.Markets.TryGetValue(id, out var m)) return Error(404, "market not found");
            // market_slug repeats the condition id, and active and archived are fixed values,
            // where the CLOB gives the market's slug and its own flags. The end date is again the
            // start plus three hours.
            lock (_x.Gate)
                return Ok(new
                {
                    condition_id = m.ConditionId, question = m.Question, market_slug = m.ConditionId, active = true, closed = m.Closed,
                    archived = false, accepting_orders = !m.Closed, enable_order_book = true, neg_risk = m.NegRisk, version = m.Version,
                    minimum_tick_size = m.TickSize, minimum_order_size = m.OrderMinSize, seconds_delay = m.Event.Live ? 3 : 0,
                    game_start_time = m.Event.GameId is null ? null : PolyExchange.Iso(m.Event.Start), end_date_iso = PolyExchange.Iso(m.Event.Start.AddHours(3)),
                    tokens = m.Tokens.Select((t, i) => new { token_id = t, outcome = m.Outcomes[i], price = _x.CurrentPrice(t) }).ToList(),
                });
        });
        g.MapGet("/book", (string token_id) =>
        {
            lock (_x.Gate)
            {
                if (!_x.TokenMarket.TryGetValue(token_id, out var m)) return Error(404, "No orderbook exists for the requested token id");
                var level = (List<PolyOrder> side) => PolyExchange.Levels(side).Select(l => new { price = l.Price, size = l.Size }).ToList();
                return Ok(new
                {
                    market = m.ConditionId, asset_id = token_id, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
                    hash = PolyExchange.TxHash(), bids = level(_x.Bids[token_id]), asks = level(_x.Asks[token_id]), min_order_size = m.OrderMinSize,
                    tick_size = m.TickSize, neg_risk = m.NegRisk, last_trade_price = _x.CurrentPrice(token_id).ToString(System.Globalization.CultureInfo.InvariantCulture),
                });
            }
        });
        g.MapGet("/auth/derive-api-key", (HttpContext ctx) =>
        {
            if (L1(ctx) is not { } owner) return Error(401, "Invalid L1 Request headers");
            lock (_x.Gate) return _x.ByOwner.TryGetValue(owner, out var a) ? Ok(Creds(a)) : Error(400, "Could not derive api key!");
        });
        g.MapPost("/auth/api-key", (HttpContext ctx) =>
        {
            if (L1(ctx) is not { } owner) return Error(401, "Invalid L1 Request headers");
            lock (_x.Gate) return Ok(Creds(_x.ByOwner.TryGetValue(owner, out var a) ? a : _x.Create(owner)));
        });
        g.MapGet("/balance-allowance", (HttpContext ctx, string asset_type, int signature_type) =>
        {
            lock (_x.Gate)
            {
                if (L2(ctx, "") is not { } a) return Error(401, "Unauthorized/Invalid api key");
                // The wallet the signature type names holds the balance; other types hold nothing.
                var balance = asset_type == "COLLATERAL" && signature_type == a.SignatureType ? a.Balance : 0;
                // allowances is always an empty map here, while the CLOB lists the allowance
                // granted to each exchange contract.
                return Ok(new { balance = PolyExchange.Base6(balance), allowances = new Dictionary<string, string>() });
            }
        });
        g.MapGet("/balance-allowance/update", (HttpContext ctx, string asset_type, string? token_id) =>
        {
            lock (_x.Gate)
            {
                if (L2(ctx, "") is not { } a) return Error(401, "Unauthorized/Invalid api key");
                var held = token_id is null ? a.Balance : a.Shares.GetValueOrDefault(token_id);
                return Ok(new { balance = PolyExchange.Base6(held), allowances = new Dictionary<string, string>() });
            }
        });
        g.MapPost("/order", async (HttpContext ctx) =>
        {
            var body = await BodyAsync(ctx.Request);
            var push = new PolyPush();
            IResult result;
            lock (_x.Gate)
            {
                if (L2(ctx, body) is not { } a) return Error(401, "Unauthorized/Invalid api key");
                using var doc = JsonDocument.Parse(body);
                if (doc.RootElement.GetProperty("owner").GetString() != a.ApiKey) return Error(400, "the order owner has to be the owner of the API KEY");
                var (answer, refusal) = _x.Place(a, doc.RootElement.GetProperty("order"), push);
                result = refusal is null ? Ok(answer!) : Error(400, refusal);
            }
            await PushAsync(push);
            return result;
        });
        g.MapDelete("/order", async (HttpContext ctx) =>
        {
            var body = await BodyAsync(ctx.Request);
            var push = new PolyPush();
            IResult result;
            lock (_x.Gate)
            {
                if (L2(ctx, body) is not { } a) return Error(401, "Unauthorized/Invalid api key");
                var id = JsonDocument.Parse(body).RootElement.GetProperty("orderID").GetString()!;
                var reason = _x.Cancel(a, id, push);
                result = Ok(new
                {
                    canceled = reason is null ? new List<string> { id } : [],
                    not_canceled = reason is null ? new Dictionary<string, string>() : new() { [id] = reason },
                });
            }
            await PushAsync(push);
            return result;
        });
        g.MapGet("/data/order/{id}", (HttpContext ctx, string id) =>
        {
            lock (_x.Gate)
            {
                if (L2(ctx, "") is not { } a) return Error(401, "Unauthorized/Invalid api key");
                return _x.Orders.TryGetValue(id, out var o) && o.Key == a.ApiKey ? Ok(_x.OpenOrder(o)) : Error(404, "order not found");
            }
        });
        g.MapGet("/data/orders", (HttpContext ctx, string? market) =>
        {
            lock (_x.Gate)
            {
                if (L2(ctx, "") is not { } a) return Error(401, "Unauthorized/Invalid api key");
                var open = _x.Orders.Values.Where(o => o.Key == a.ApiKey && o.Status == "LIVE"
                    && (market is null || PolySigning.Same(o.Market.ConditionId, market))).Select(_x.OpenOrder).ToList();
                // Every open order comes back in one page with a fixed limit and the end cursor,
                // so a client never follows a next page, while the CLOB pages long lists.
                return Ok(new { limit = 500, next_cursor = "LTE=", count = open.Count, data = open });
            }
        });
        g.MapGet("/data/trades", (HttpContext ctx, int? limit, string? market, string? asset_id) =>
        {
            lock (_x.Gate)
            {
                if (L2(ctx, "") is not { } a) return Error(401, "Unauthorized/Invalid api key");
                var mine = _x.Trades.Where(t => (t.TakerKey == a.ApiKey || t.Legs.Any(l => l.Key == a.ApiKey))
                        && (market is null || PolySigning.Same(t.Market.ConditionId, market)) && (asset_id is null || t.Token == asset_id))
                    .OrderByDescending(t => t.MatchTime).Take(limit ?? 100).Select(t => _x.UserTrade(t, a)).ToList();
                return Ok(new { limit = limit ?? 100, next_cursor = "LTE=", count = mine.Count, data = mine });
            }
        });
    }

    // ── Data API ─────────────────────────────────────────────────────────

    private static object Page<T>(List<T> all, int limit, string? cursor, out List<T> data)
    {
        var offset = int.TryParse(cursor, out var o) ? o : 0;
        data = all.Skip(offset).Take(limit).ToList();
        var more = offset + data.Count < all.Count;
        return new { limit, offset, has_more = more, next_cursor = more ? (offset + data.Count).ToString() : null };
    }

    private void MapData(RouteGroupBuilder g)
    {
        g.MapGet("/v2/trades", (string condition, int limit, string? cursor) =>
        {
            lock (_x.Gate)
            {
                var tape = _x.Trades.Where(t => PolySigning.Same(t.Market.ConditionId, condition)).OrderByDescending(t => t.MatchTime).ToList();
                var pagination = Page(tape, limit, cursor, out var data);
                return Ok(new { data = data.Select(_x.TapeTrade).ToList(), pagination });
            }
        });
        g.MapGet("/v2/positions", (string user, int limit, string? cursor) =>
        {
            lock (_x.Gate)
            {
                var held = _x.ByWallet.TryGetValue(user, out var a)
                    ? a.Shares.Where(s => s.Value > 0).Select(s => _x.Position(a, s.Key, s.Value)).ToList() : [];
                var pagination = Page(held, limit, cursor, out var data);
                return Ok(new { data, pagination });
            }
        });
    }

    // ── Relayer ──────────────────────────────────────────────────────────

    private void MapRelayer(RouteGroupBuilder g)
    {
        g.MapGet("/deployed", (string address) => { lock (_x.Gate) return Ok(new { deployed = _x.Deployed.Contains(address) }); });
        g.MapGet("/v1/account/transactions/params", (string address) =>
        {
            lock (_x.Gate)
                return Ok(new { address, nonce = (_x.ByOwner.TryGetValue(address, out var a) ? a.Nonce : BigInteger.Zero).ToString() });
        });
        g.MapPost("/submit", async (HttpContext ctx) =>
        {
            var body = await BodyAsync(ctx.Request);
            lock (_x.Gate)
            {
                if (!_x.Seed.RelayerKeys.Contains(ctx.Request.Headers["RELAYER_API_KEY"].ToString())) return Error(401, "invalid relayer api key");
                var r = JsonDocument.Parse(body).RootElement;
                var from = r.GetProperty("from").GetString()!;
                if (!PolySigning.Same(ctx.Request.Headers["RELAYER_API_KEY_ADDRESS"], from)) return Error(401, "the relayer key does not belong to the sender");
                if (!_x.ByOwner.TryGetValue(from, out var a)) return Error(400, "unknown sender");
                var p = r.GetProperty("depositWalletParams");
                var wallet = p.GetProperty("depositWallet").GetString()!;
                var deadline = long.Parse(p.GetProperty("deadline").GetString()!);
                var call = p.GetProperty("calls")[0];
                var target = call.GetProperty("target").GetString()!;
                var data = EthCrypto.FromHex(call.GetProperty("data").GetString()!);
                if (!PolySigning.Same(wallet, a.Wallet)) return Error(400, "the deposit wallet does not belong to the sender");
                if (r.GetProperty("nonce").GetString() != a.Nonce.ToString()) return Error(400, "invalid nonce");
                if (deadline < PolyExchange.Now) return Error(400, "the batch deadline has passed");
                string signer;
                try { signer = EthCrypto.RecoverAddress(PolySigning.BatchDigest(wallet, a.Nonce, deadline, target, data, _x.Seed.ChainId), EthCrypto.FromHex(r.GetProperty("signature").GetString()!)); }
                catch (Exception e) when (e is InvalidOperationException or FormatException or ArgumentException or IndexOutOfRangeException) { return Error(400, "invalid signature"); }
                if (!PolySigning.Same(signer, a.Owner)) return Error(400, "invalid signature: not signed by the wallet owner");
                if (data.Length != 4 + 7 * 32 || !data.AsSpan(0, 4).SequenceEqual(PolySigning.K("redeemPositions(address,bytes32,bytes32,uint256[])")[..4]))
                    return Error(400, "only redeemPositions calls are relayed");
                var conditionId = "0x" + Convert.ToHexStringLower(data.AsSpan(4 + 64, 32));
                if (!_x.Markets.TryGetValue(conditionId, out var m) || !m.Closed) return Error(400, "condition not resolved");
                var adapter = m.NegRisk ? _x.Seed.NegRiskCtfCollateralAdapter : _x.Seed.CtfCollateralAdapter;
                if (!PolySigning.Same(target, adapter)) return Error(400, "wrong collateral adapter for this market");
                a.Nonce++;
                // The wallet's outcome tokens are burnt; the winning ones pay one pUSD each.
                foreach (var token in m.Tokens)
                {
                    if (PolySigning.Same(token, m.Winner)) a.Balance += a.Shares.GetValueOrDefault(token);
                    a.Shares.Remove(token);
                }
                var id = Guid.NewGuid().ToString();
                // The stored transaction is confirmed at once, so the first poll of its id already
                // reads STATE_CONFIRMED even though submit answered STATE_NEW. The real relayer
                // moves a transaction through its states as it is mined.
                _x.Transactions[id] = (PolyExchange.TxHash(), "STATE_CONFIRMED");
                return Ok(new { transactionID = id, state = "STATE_NEW" });
            }
        });
        g.MapGet("/v1/account/transactions/{id}", (string id) =>
        {
            lock (_x.Gate)
                return _x.Transactions.TryGetValue(id, out var t)
                    ? Ok(new { transaction_id = id, transaction_hash = t.Hash, state = t.State, error_msg = (string?)null })
                    : Error(404, "transaction not found");
        });
    }

    // ── websockets ───────────────────────────────────────────────────────

    private async Task ServeAsync(HttpContext ctx, List<Socket> list, Func<Socket, JsonElement, Task> onFrame, Func<Socket, Task>? onOpen = null)
    {
        if (!ctx.WebSockets.IsWebSocketRequest) { ctx.Response.StatusCode = 400; return; }
        using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
        var socket = new Socket(ws);
        lock (list) list.Add(socket);
        try
        {
            if (onOpen is not null) await onOpen(socket);
            var buffer = new byte[64 * 1024];
            while (ws.State == WebSocketState.Open)
            {
                var text = new StringBuilder();
                WebSocketReceiveResult read;
                do
                {
                    read = await ws.ReceiveAsync(buffer, ctx.RequestAborted);
                    if (read.MessageType == WebSocketMessageType.Close) return;
                    text.Append(Encoding.UTF8.GetString(buffer, 0, read.Count));
                } while (!read.EndOfMessage);
                var message = text.ToString();
                if (message == "PING") { await socket.SendAsync("PONG"); continue; }
                if (message is "ping" or "pong") continue;
                try { using var doc = JsonDocument.Parse(message); await onFrame(socket, doc.RootElement.Clone()); }
                catch (JsonException) { await socket.SendAsync(new { error = "invalid frame" }); }
            }
        }
        catch (Exception e) when (e is WebSocketException or OperationCanceledException) { }
        finally { lock (list) list.Remove(socket); }
    }

    private static async Task BroadcastAsync(List<Socket> list, Func<Socket, bool> wanted, object frame)
    {
        Socket[] targets;
        lock (list) targets = list.Where(wanted).ToArray();
        foreach (var s in targets) await s.SendAsync(frame);
    }

    /// <summary>Init and subscribe frames both name assets; each new one is answered with its book.</summary>
    private async Task MarketFrameAsync(Socket s, JsonElement frame)
    {
        if (!frame.TryGetProperty("assets_ids", out var ids) || ids.ValueKind != JsonValueKind.Array) return;
        List<object> books = [];
        lock (_x.Gate)
            foreach (var id in ids.EnumerateArray().Select(i => i.GetString()!))
                if (_x.TokenMarket.ContainsKey(id) && s.Assets.Add(id))
                    books.Add(_x.BookFrame(id));
        if (books.Count > 0) await s.SendAsync(books);
    }

    /// <summary>The subscribe frame carries the L2 credentials; a wrong set is answered and closed.</summary>
    private Task UserFrameAsync(Socket s, JsonElement frame)
    {
        if (!frame.TryGetProperty("auth", out var auth)) return Task.CompletedTask;
        lock (_x.Gate)
        {
            var key = auth.GetProperty("apiKey").GetString() ?? "";
            if (_x.ByKey.TryGetValue(key, out var a) && a.Secret == auth.GetProperty("secret").GetString()
                && a.Passphrase == auth.GetProperty("passphrase").GetString())
            {
                s.Key = key;
                return Task.CompletedTask;
            }
        }
        return s.SendAsync(new { error = "invalid authentication" });
    }
}
